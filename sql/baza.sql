-- The main server's catalog BAZA, from which the Operateri screen copies operators.
CREATE TABLE Operateri (Ime nvarchar(50), Email nvarchar(100));
