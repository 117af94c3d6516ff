-- Example data for the try-out and the tests. Run on the local catalog with the main server's
-- catalogs attached as glavni and baza. Dates are written in year 0000 and every year is set to
-- the current one at the end, as the program finds documents of the current year only.
INSERT INTO Operateri (Ime, Email) VALUES ('Ana', 'ana1'), ('Marko', 'marko1');
INSERT INTO baza.Operateri (Ime, Email) VALUES ('Ana', 'ana1'), ('Marko', 'marko1'), ('Ivan', 'ivan1');

-- Warehouse 1: one document for each kind, one finished and one whose main-server header is posted.
INSERT INTO BOSkladiste (BrojPoduzeca, GodinaKnj, Broj, BrojInt, OdSkl, ZaSkl, Datum, Zavrsena, IzdajeSe, Operater) VALUES
    (1, 0, 1, 101, 1, 20, '0000-03-02 08:00:00.000', 0, 1, ''),
    (1, 0, 2, 102, 1, 21, '0000-03-03 10:15:30.250', 0, 1, ''),
    (1, 0, 3, 103, 1, 2, '0000-03-04 09:00:00.000', 0, 1, ''),
    (1, 0, 4, 104, 1, 22, '0000-03-05 11:30:00.000', 0, 1, ''),
    (1, 0, 5, 105, 1, 20, '0000-03-06 12:00:00.000', 1, 0, 'Ana'),
    (1, 0, 6, 106, 1, 23, '0000-03-07 13:00:00.000', 0, 1, '');

INSERT INTO BOSkladisteS (BrojPoduzeca, GodinaKnj, Broj, BrojInt, OdSkl, ZaSkl, RB, DatumOtprem, SifraMat, BarCode, NazivMat,
    Grupa, Proizvođač, Dobavljač, Količina, Izdato, JedCijena, Cijena, NabCijena) VALUES
    (1, 0, 1, 101, 1, 20, 1, '0000-03-02 08:00:00.000', 'A100', '3850001000100 ', 'Čekić 500 g', 'B2', 'Alati d.d.', 'Veletrgovina', 3, 0, 10.5, 12.6, 8),
    (1, 0, 1, 101, 1, 20, 2, '0000-03-02 08:00:00.000', 'A200', '3850001000200 3850001000201 ', 'Kliješta kombinirana', 'B1', 'Alati d.d.', 'Uvoz d.o.o.', 2, 0, 15, 18, 11),
    (1, 0, 1, 101, 1, 20, 3, '0000-03-02 08:00:00.000', 'B300', '3850001000300 ', 'Vijci 4x40 (100 kom)', 'C1', 'Vijak d.o.o.', 'Veletrgovina', 1, 0, 4.2, 5, 3),
    (1, 0, 1, 101, 1, 20, 4, '0000-03-02 08:00:00.000', 'C400', '3850001000400 ', 'Boja bijela 1 l', 'A1', 'Boje d.d.', 'Boje d.d.', 2, 0, 30, 36, 22),
    (1, 0, 1, 101, 1, 20, 5, '0000-03-02 08:00:00.000', 'D500', '3850001000500 ', 'Ljepilo univerzalno', 'A2', 'Boje d.d.', 'Uvoz d.o.o.', 1, 0, 6, 7.2, 4),
    (1, 0, 2, 102, 1, 21, 1, '0000-03-03 10:15:30.250', 'A100', '3850001000100 ', 'Čekić 500 g', 'B2', 'Alati d.d.', 'Veletrgovina', 2, 0, 10.5, 12.6, 8),
    (1, 0, 2, 102, 1, 21, 2, '0000-03-03 10:15:30.250', 'B300', '3850001000300 ', 'Vijci 4x40 (100 kom)', 'C1', 'Vijak d.o.o.', 'Veletrgovina', 1, 0, 4.2, 5, 3),
    (1, 0, 3, 103, 1, 2, 1, '0000-03-04 09:00:00.000', 'C400', '3850001000400 ', 'Boja bijela 1 l', 'A1', 'Boje d.d.', 'Boje d.d.', 4, 0, 30, 36, 22),
    (1, 0, 3, 103, 1, 2, 2, '0000-03-04 09:00:00.000', 'D500', '3850001000500 ', 'Ljepilo univerzalno', 'A2', 'Boje d.d.', 'Uvoz d.o.o.', 1, 0, 6, 7.2, 4),
    (1, 0, 4, 104, 1, 22, 1, '0000-03-05 11:30:00.000', 'A200', '3850001000200 3850001000201 ', 'Kliješta kombinirana', 'B1', 'Alati d.d.', 'Uvoz d.o.o.', 1, 0, 15, 18, 11),
    (1, 0, 4, 104, 1, 22, 2, '0000-03-05 11:30:00.000', 'D500', '3850001000500 ', 'Ljepilo univerzalno', 'A2', 'Boje d.d.', 'Uvoz d.o.o.', 2, 0, 6, 7.2, 4),
    (1, 0, 5, 105, 1, 20, 1, '0000-03-06 12:00:00.000', 'A100', '3850001000100 ', 'Čekić 500 g', 'B2', 'Alati d.d.', 'Veletrgovina', 1, 1, 10.5, 12.6, 8),
    (1, 0, 5, 105, 1, 20, 2, '0000-03-06 12:00:00.000', 'C400', '3850001000400 ', 'Boja bijela 1 l', 'A1', 'Boje d.d.', 'Boje d.d.', 2, 2, 30, 36, 22),
    (1, 0, 6, 106, 1, 23, 1, '0000-03-07 13:00:00.000', 'B300', '3850001000300 ', 'Vijci 4x40 (100 kom)', 'C1', 'Vijak d.o.o.', 'Veletrgovina', 1, 0, 4.2, 5, 3);

-- The main server's headers; 106 is posted. MOTPREMS still holds a line of 101 from an earlier finish.
INSERT INTO glavni.MOTPREM (BrojPoduzeca, GodinaKnj, BrojSklad, ŠifraKom, BrojOtprem, Knjižen, Napomena) VALUES
    (1, 0, 1, 20, 101, 0, ''), (1, 0, 1, 20, 105, 0, 'Završen'), (1, 0, 1, 23, 106, 1, '');
INSERT INTO glavni.ROTPREM (BrojPoduzeca, GodinaKnj, BrojSklad, ŠifraKom, BrojOtprem, DatumOtprem, Knjižen, Narudžba) VALUES
    (1, 0, 1, 21, 102, '0000-03-03 10:15:30.250', 0, '');
INSERT INTO glavni.MPRIMOP (BrojPoduzeca, GodinaKnj, SifSklad1, SifSklad2, BrojPrimop, Knjižen, Opis) VALUES
    (1, 0, 1, 2, 103, 0, '');
INSERT INTO glavni.MOtpremDiskont (BrojPoduzeca, GodinaKnj, BrojSklad, ŠifraKom, BrojOtprem, Knjižen, Napomena) VALUES
    (1, 0, 1, 22, 104, 0, '');
INSERT INTO glavni.MOTPREMS (BrojPoduzeca, BrojOtprem, GodinaKnj, BrojSklad, SifraMat, Količina) VALUES (1, 101, 0, 1, 'X999', 7);

CREATE TEMP TABLE Godina AS SELECT strftime('%Y', 'now', 'localtime') AS GK;
UPDATE BOSkladiste SET GodinaKnj = (SELECT GK FROM Godina), Datum = (SELECT GK FROM Godina) || substr(Datum, 5);
UPDATE BOSkladisteS SET GodinaKnj = (SELECT GK FROM Godina), DatumOtprem = (SELECT GK FROM Godina) || substr(DatumOtprem, 5);
UPDATE glavni.MOTPREM SET GodinaKnj = (SELECT GK FROM Godina);
UPDATE glavni.ROTPREM SET GodinaKnj = (SELECT GK FROM Godina), DatumOtprem = (SELECT GK FROM Godina) || substr(DatumOtprem, 5);
UPDATE glavni.MPRIMOP SET GodinaKnj = (SELECT GK FROM Godina);
UPDATE glavni.MOtpremDiskont SET GodinaKnj = (SELECT GK FROM Godina);
UPDATE glavni.MOTPREMS SET GodinaKnj = (SELECT GK FROM Godina);
