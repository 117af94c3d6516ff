-- The shop's local catalog (config.ini: LOKALNI, BAZA): document headers, their lines and the operators.
CREATE TABLE BOSkladiste (
    BrojPoduzeca int, GodinaKnj int, Broj int, BrojInt int, OdSkl int, ZaSkl int,
    Datum datetime, Zavrsena bit, IzdajeSe bit, Operater nvarchar(50)
);
CREATE TABLE BOSkladisteS (
    BrojPoduzeca int, GodinaKnj int, Broj int, BrojInt int, OdSkl int, ZaSkl int, RB int, DatumOtprem datetime,
    SifraMat nvarchar(30), BarCode nvarchar(200), NazivMat nvarchar(100), Grupa nvarchar(30),
    Proizvođač nvarchar(50), Dobavljač nvarchar(50), Količina int, Izdato int, VI datetime, Operater nvarchar(50),
    JedCijena decimal(18, 4), Rabat decimal(18, 4), Rabat2 decimal(18, 4), StopaPP decimal(18, 4), StopaPU decimal(18, 4),
    Cijena decimal(18, 4), NabCijena decimal(18, 4), Porez decimal(18, 4), PorezNaPotr decimal(18, 4), RUC decimal(18, 4),
    TBroj int, TBrojUsl int, MT int, IzMM int, Proknjizen bit, Storniran bit, ObračunatiPorez bit, IspisOpisaArtikla bit,
    Oznaka1 nvarchar(30), Rok_Ozn2 nvarchar(30), Duzina decimal(18, 4), Precnik decimal(18, 4),
    OpisStavke nvarchar(200), Napomena nvarchar(200)
);
CREATE TABLE Operateri (Ime nvarchar(50), Email nvarchar(100));
