-- Stand-in for the accounting host's configuration database (schema CDN), accounting-office area: the
-- attribute buffer of the office's companies. CDN.AktualizujAtrBufor (by EXEC, see core.sql) refreshes a
-- company's row for a month: kept unless forced (@Wymuszaj = 1) or missing.
CREATE TABLE AtrBufor (AtB_BazId INTEGER, AtB_Rok INTEGER, AtB_Miesiac INTEGER, AtB_BRBazId INTEGER, AtB_OpeId INTEGER, AtB_Odswiezono DATETIME,
  PRIMARY KEY (AtB_BazId, AtB_Rok, AtB_Miesiac));
CREATE VIEW AktualizujAtrBufor AS SELECT 0 AS OpeId, 0 AS BazId, 0 AS BRBazId, 0 AS Rok, 0 AS Miesiac, 0 AS Wymuszaj WHERE 0;
CREATE TRIGGER AktualizujAtrBufor_Exec INSTEAD OF INSERT ON AktualizujAtrBufor
WHEN NEW.Wymuszaj = 1 OR NOT EXISTS (SELECT 1 FROM AtrBufor WHERE AtB_BazId = NEW.BazId AND AtB_Rok = NEW.Rok AND AtB_Miesiac = NEW.Miesiac) BEGIN
  INSERT OR REPLACE INTO AtrBufor VALUES (NEW.BazId, NEW.Rok, NEW.Miesiac, NEW.BRBazId, NEW.OpeId, datetime('now', 'localtime'));
END;
