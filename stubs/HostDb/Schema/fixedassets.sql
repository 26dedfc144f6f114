-- Stand-in for the accounting host's company database (schema CDN), fixed-asset area: the assets' history
-- (documents), their seasonality mask and depreciation suspensions, and the accounting periods.
CREATE TABLE TrwaleHist (SrH_SrHID INTEGER PRIMARY KEY, SrH_SrTID INTEGER, SrH_TypDokumentu INTEGER, SrH_DataOpe DATETIME, SrH_KwotaKoszt DECIMAL DEFAULT 0,
  SrH_KwotaBilan DECIMAL DEFAULT 0, SrH_KwotaAm DECIMAL DEFAULT 0, SrH_KwotaUm DECIMAL DEFAULT 0, SrH_LTDataAmo DATETIME, SrH_LTDataAmoBil DATETIME, SrH_Ulga INTEGER DEFAULT 0);
CREATE TABLE TrwaleMaska (SrM_SrMID INTEGER PRIMARY KEY, SrM_SrTID INTEGER, SrM_Typ INTEGER, SrM_RokMies INTEGER);
CREATE TABLE TrwaleZawieszeniaAmo (SrZA_SrZAID INTEGER PRIMARY KEY, SrZA_SrTID INTEGER, SrZA_Typ INTEGER, SrZA_RokMies INTEGER);
CREATE TABLE OkresyObrach (OOb_OObID INTEGER PRIMARY KEY, OOb_Symbol TEXT, OOb_DataOtw DATETIME, OOb_DataKoncowa DATETIME, OOb_Dlugosc INTEGER);
