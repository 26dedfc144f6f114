-- Stand-in for the accounting host's company database (schema CDN), declarations area: the declarations'
-- headers and elements. CDN.DeklNumer(id), the declaration's number, reads as "type/MM/YYYY/number" here
-- (HostDatabase rewrites the call into a subquery on DeklNag).
CREATE TABLE DeklNag (DkN_DkNID INTEGER PRIMARY KEY, DkN_PraID INTEGER, DkN_TypDeklar INTEGER, DkN_RokMiesiac INTEGER, DkN_Wersja INTEGER DEFAULT 1,
  DkN_Numer INTEGER DEFAULT 1, DkN_Zablokowana INTEGER DEFAULT 0);
CREATE TABLE DeklElem (DkE_DkEID INTEGER PRIMARY KEY, DkE_DkNID INTEGER, DkE_Numer INTEGER, DkE_WartoscL DECIMAL, DkE_WartoscM DECIMAL, DkE_WartoscTekst TEXT, DkE_Opis TEXT);
-- The bank accounts of the company and its owners (the individual tax account among them).
CREATE TABLE BnkRachunki (BRa_BRaID INTEGER PRIMARY KEY, BRa_PraID INTEGER, BRa_Typ INTEGER, BRa_Nieaktywny INTEGER DEFAULT 0);
