-- Stand-in for the accounting host's databases (schema CDN), core area: configuration keys, operators
-- and the operation log. A procedure called by EXEC is a view whose INSTEAD OF INSERT trigger does its
-- work (HostDatabase turns "EXEC Name a, b" into "INSERT INTO Name VALUES (a, b)").
CREATE TABLE Konfig (Kon_Numer INTEGER PRIMARY KEY, Kon_Wartosc TEXT);
CREATE TABLE Operatorzy (Ope_OpeId INTEGER PRIMARY KEY, Ope_Kod TEXT, Ope_SSOHash TEXT);
CREATE TABLE RejestrOperacji (RoP_Id INTEGER PRIMARY KEY, RoP_ObiektTyp INTEGER, RoP_ObiektPodtyp INTEGER, RoP_ObiektId INTEGER,
  RoP_ObiektNazwa TEXT, RoP_OperacjaTyp INTEGER, RoP_Opis TEXT, RoP_Data DATETIME);
CREATE VIEW RejestrOperacjiDodaj AS SELECT 0 AS ObjectType, 0 AS ObjectSubType, 0 AS ObjectId, '' AS ObjectName, 0 AS OperationType, '' AS Description WHERE 0;
CREATE TRIGGER RejestrOperacjiDodaj_Exec INSTEAD OF INSERT ON RejestrOperacjiDodaj BEGIN
  INSERT INTO RejestrOperacji (RoP_ObiektTyp, RoP_ObiektPodtyp, RoP_ObiektId, RoP_ObiektNazwa, RoP_OperacjaTyp, RoP_Opis, RoP_Data)
  VALUES (NEW.ObjectType, NEW.ObjectSubType, NEW.ObjectId, NEW.ObjectName, NEW.OperationType, NEW.Description, datetime('now', 'localtime'));
END;
-- The values of the printouts' and lists' parameters the host keeps (key: context or filter and the parameter's name).
CREATE TABLE WartosciParametrow (WPa_Klucz TEXT PRIMARY KEY, WPa_Wartosc TEXT);
-- The products (trade: code and EAN numbering; KSeF: invoice items).
CREATE TABLE Towary (Twr_TwrId INTEGER PRIMARY KEY, Twr_Kod TEXT, Twr_Nazwa TEXT, Twr_EAN TEXT, Twr_AutoKodSeria TEXT, Twr_AutoKodNumer INTEGER);
-- The permissions refused to operators (configuration database).
CREATE TABLE OpeZakazy (OpZ_OpZID INTEGER PRIMARY KEY, OpZ_OpeID INTEGER, OpZ_Uprawnienie INTEGER);
