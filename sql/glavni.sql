-- The main server's catalog (config.ini: SERVER, BAZA): the document headers and lines that finishing fills.
CREATE TABLE MOTPREM (
    BrojPoduzeca int, GodinaKnj int, BrojSklad int, ŠifraKom int, BrojOtprem int, Knjižen bit, Napomena nvarchar(200)
);
CREATE TABLE ROTPREM (
    BrojPoduzeca int, GodinaKnj int, BrojSklad int, ŠifraKom int, BrojOtprem int, DatumOtprem datetime,
    Knjižen bit, Narudžba nvarchar(200)
);
CREATE TABLE MPRIMOP (
    BrojPoduzeca int, GodinaKnj int, SifSklad1 int, SifSklad2 int, BrojPrimop int, Knjižen bit, Opis nvarchar(200)
);
CREATE TABLE MOtpremDiskont (
    BrojPoduzeca int, GodinaKnj int, BrojSklad int, ŠifraKom int, BrojOtprem int, Knjižen bit, Napomena nvarchar(200)
);
CREATE TABLE MOTPREMS (
    BrojPoduzeca int, BrojOtprem int, GodinaKnj int, BrojSklad int, SifraMat nvarchar(30), Količina int,
    JedCijena decimal(18, 4), Rabat decimal(18, 4), StopaPP decimal(18, 4), T_BROJ int, T_Usluge int, Cijena decimal(18, 4),
    Proknjizen bit, Storniran bit, Operater nvarchar(50), ObračunatiPorez bit, IspisOpisaArtikla bit, StopaPU decimal(18, 4),
    NabCijena decimal(18, 4), MT int, Oznaka1 nvarchar(30), Rok_Ozn2 nvarchar(30), Rabat2 decimal(18, 4),
    Duzina decimal(18, 4), Precnik decimal(18, 4), OpisStavke nvarchar(200)
);
CREATE TABLE ROTPREMS (
    BrojPoduzeca int, BrojOtprem int, GodinaKnj int, BrojSklad int, SifraMat nvarchar(30), Količina int,
    JedCijena decimal(18, 4), Rabat decimal(18, 4), StopaPP decimal(18, 4), TBroj int, TBrojUsl int, Cijena decimal(18, 4),
    Proknjizen bit, Storniran bit, Operater nvarchar(50), ObračunatiPorez bit, RedniBroj int, DatumOtprem datetime,
    Porez decimal(18, 4), PorezNaPotr decimal(18, 4), IzMM int, NabCijena decimal(18, 4), RUC decimal(18, 4),
    Napomena nvarchar(200), Rabat2 decimal(18, 4)
);
CREATE TABLE MPRIMOPS (
    BrojPoduzeca int, BrojPrimop int, GodinaKnj int, BrojSklad int, SifraMat nvarchar(30), Količina int,
    JedCijena decimal(18, 4), Proknjizen bit, Storniran bit, Operater nvarchar(50), NabCijena decimal(18, 4),
    Oznaka1 nvarchar(30), Rok_Ozn2 nvarchar(30)
);
CREATE TABLE MOtpremDiskontS (
    BrojPoduzeca int, BrojOtprem int, GodinaKnj int, BrojSklad int, SifraMat nvarchar(30), Količina int,
    JedCijena decimal(18, 4), Rabat decimal(18, 4), StopaPP decimal(18, 4), T_BROJ int, T_Usluge int, Cijena decimal(18, 4),
    Proknjizen bit, Storniran bit, Operater nvarchar(50), ObračunatiPorez bit, IspisOpisaArtikla bit, StopaPU decimal(18, 4),
    NabCijena decimal(18, 4), Oznaka1 nvarchar(30), Rok_Ozn2 nvarchar(30)
);
