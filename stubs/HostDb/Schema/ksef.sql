-- Stand-in for the accounting host's databases (schema CDN), KSeF area: the sales documents the
-- e-invoices are made from and their KSeF state, the company stamp, contractors, payment forms and
-- bank accounts, the e-invoices imported from KSeF and the operators' KSeF tokens and certificates.
-- Only the tables and columns the KSeF jobs read. CDN.KontrolaFakturKSeF (a procedure giving the
-- pre-send check's status and KSeF number) is the view of that name: HostDatabase runs
-- "exec CDN.KontrolaFakturKSeF @id" as a SELECT from it.
ALTER TABLE Operatorzy ADD COLUMN Ope_KSeFAuthenticationMethod INT;
ALTER TABLE Operatorzy ADD COLUMN Ope_KSeFCertificateThumbprint TEXT;
ALTER TABLE Operatorzy ADD COLUMN Ope_KSeFCertificate BLOB;
ALTER TABLE Operatorzy ADD COLUMN Ope_KSeFCertificateKey BLOB;
ALTER TABLE RejestrOperacji ADD COLUMN ROP_ObiektSubTyp INT;
ALTER TABLE RejestrOperacji ADD COLUMN ROP_Operator TEXT;
ALTER TABLE BnkRachunki ADD COLUMN BRa_BNaID INT;
ALTER TABLE BnkRachunki ADD COLUMN BRa_RachunekNr TEXT;

CREATE TABLE IF NOT EXISTS TraNag (TrN_TrNID INTEGER PRIMARY KEY, TrN_TypDokumentu INT, TrN_Rodzaj INT, TrN_Korekta INT DEFAULT 0,
  TrN_NumerPelny TEXT, TrN_DataWys DATETIME, TrN_DataOpe DATETIME, TrN_Termin DATETIME, TrN_RazemBruttoWal DECIMAL, TrN_Waluta TEXT DEFAULT '',
  TrN_KursL DECIMAL DEFAULT 1, TrN_KursM DECIMAL DEFAULT 1, TrN_Export INT DEFAULT 0, TrN_Finalny INT DEFAULT 0, TrN_TypNB INT DEFAULT 1,
  TrN_Bufor INT DEFAULT 0, TrN_MetodaKasowa INT DEFAULT 0,
  TrN_PodmiotTyp INT, TrN_PodID INT, TrN_PodNazwa1 TEXT, TrN_PodNazwa2 TEXT, TrN_PodNazwa3 TEXT, TrN_PodWojewodztwo TEXT, TrN_PodPowiat TEXT,
  TrN_PodGmina TEXT, TrN_PodUlica TEXT, TrN_PodNrDomu TEXT, TrN_PodNrLokalu TEXT, TrN_PodMiasto TEXT, TrN_PodKodPocztowy TEXT, TrN_PodPoczta TEXT,
  TrN_PodNipKraj TEXT, TrN_PodNipE TEXT,
  TrN_OdbiorcaTyp INT, TrN_OdbID INT, TrN_OdbNazwa1 TEXT, TrN_OdbNazwa2 TEXT, TrN_OdbNazwa3 TEXT, TrN_OdbWojewodztwo TEXT, TrN_OdbPowiat TEXT,
  TrN_OdbGmina TEXT, TrN_OdbUlica TEXT, TrN_OdbNrDomu TEXT, TrN_OdbNrLokalu TEXT, TrN_OdbMiasto TEXT, TrN_OdbKodPocztowy TEXT, TrN_OdbPoczta TEXT,
  TrN_OdbNipKraj TEXT, TrN_OdbNipE TEXT, TrN_OdbTelefon TEXT, TrN_OdbEmail TEXT,
  TrN_FPlId INT, TrN_KSeFFPLId INT, TrN_ZwrId INT, TrN_FVMarza INT DEFAULT 0, TrN_FVMarzaRodzaj INT DEFAULT 0, TrN_SplitPay INT DEFAULT 0,
  TrN_Opis TEXT, TrN_KorektaZTytulu TEXT, TrN_KSFDataPoczatkowaOkresu DATETIME, TrN_KSFDataKoncowaOkresu DATETIME, TrN_KSeFWartosci TEXT,
  TrN_NrKSeF TEXT DEFAULT '', TrN_KSeFStatusId INT DEFAULT 0, TrN_KSeFStatus TEXT, TrN_KSeFReferenceNumber TEXT, TrN_KSeFSessionReferenceNumber TEXT,
  TrN_KSeFOpeID INT, TrN_KSeFOpeKod TEXT, TrN_KSeFOpeNazwisko TEXT, TrN_KSeFDataWyslania DATETIME, TrN_KSeFTypSrodowiska INT,
  TrN_KSeFUPOOpeID INT, TrN_KSeFUPOOpeKod TEXT, TrN_KSeFUPOOpeNazwisko TEXT, TrN_KSeFDataOdebraniaUpo DATETIME, TrN_KSeFDataPrzyjecia DATETIME,
  TrN_KSeFLinkWeryfikacyjny TEXT, TrN_KSeFTrybPracySystemu INT DEFAULT 0, TrN_KSeFQRCertyfikat TEXT,
  TrN_NieWysylajDokumentuDoKSeF INT DEFAULT 0, TrN_KSeFTrybAwaryjny INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS TraElem (TrE_TrEID INTEGER PRIMARY KEY, TrE_TrNId INT, TrE_Lp INT, TrE_LpPow INT, TrE_TwrId INT, TrE_TwrNazwa TEXT,
  TrE_TwrEAN TEXT, TrE_TwrKod TEXT, TrE_TwrOpis TEXT, TrE_TwrTyp INT, TrE_TwrSWW TEXT, TrE_Stawka DECIMAL, TrE_Flaga INT, TrE_Cena0WD DECIMAL,
  TrE_CenaWWD DECIMAL, TrE_Jm TEXT, TrE_IloscJM DECIMAL, TrE_IloscJMKW DECIMAL DEFAULT 0, TrE_WartoscNettoWal DECIMAL, TrE_WartoscBruttoWal DECIMAL,
  TrE_KodCN TEXT, TrE_SplitPay INT DEFAULT 0, TrE_CenaZCzteremaMiejscami INT DEFAULT 0, TrE_KSeFKodGTU INT, TrE_KSeFProcedura INT,
  TrE_KSeFWartosci TEXT, TrE_Kaucja INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS TraVat (TrV_TrVID INTEGER PRIMARY KEY, TrV_TrNId INT, TrV_Stawka DECIMAL, TrV_Flaga INT, TrV_NettoWal DECIMAL,
  TrV_Vat DECIMAL, TrV_VatWal DECIMAL, TrV_Typ INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS TraNagRelacje (TrR_TrRID INTEGER PRIMARY KEY, TrR_TrNId INT, TrR_TrNTyp INT, TrR_FaId INT, TrR_FaTyp INT);
CREATE TABLE IF NOT EXISTS TraFakZaliczkowe (TrZ_TrZID INTEGER PRIMARY KEY, TrZ_TrNID INT, TrZ_FZID INT, TrZ_NumerPelny TEXT, TrZ_Uwzgledniac INT);
CREATE TABLE IF NOT EXISTS TraNagKSeFPodmioty3 (TKP_TKPId INTEGER PRIMARY KEY, TKP_TrNId INT, TKP_PodmiotTyp INT, TKP_PodmiotId INT, TKP_Nazwa TEXT,
  TKP_RolaPodmiotu INT, TKP_OpisRoli TEXT, TKP_EORI TEXT, TKP_Adres TEXT, TKP_Udzial DECIMAL, TKP_RodzajIdentyfikatora INT, TKP_NipKraj TEXT,
  TKP_Nip TEXT, TKP_NrKlienta TEXT);
CREATE TABLE IF NOT EXISTS DokAtrybuty (DAt_DAtID INTEGER PRIMARY KEY, DAt_TrNId INT, DAt_Kod TEXT, DAt_WartoscTxt TEXT);
CREATE TABLE IF NOT EXISTS KodyJPKV7 (KV7_KV7ID INTEGER PRIMARY KEY, KV7_Kod TEXT);
CREATE TABLE IF NOT EXISTS DokKodyJPKV7 (DKV7_DKV7ID INTEGER PRIMARY KEY, DKV7_ParentTyp INT, DKV7_ParentID INT, DKV7_KV7ID INT);
CREATE TABLE IF NOT EXISTS Kategorie (Kat_KatID INTEGER PRIMARY KEY, Kat_KodOgolny TEXT, Kat_KodSzczegol TEXT, Kat_Opis TEXT);
CREATE TABLE IF NOT EXISTS Kontrahenci (Knt_KntId INTEGER PRIMARY KEY, Knt_PodmiotTyp INT DEFAULT 1, Knt_Kod TEXT, Knt_Nazwa1 TEXT, Knt_Nazwa2 TEXT,
  Knt_Nazwa3 TEXT, Knt_NipKraj TEXT, Knt_NipE TEXT, Knt_NipPelny TEXT, Knt_Pesel TEXT, Knt_Wojewodztwo TEXT, Knt_Powiat TEXT, Knt_Gmina TEXT,
  Knt_Ulica TEXT, Knt_NrDomu TEXT, Knt_NrLokalu TEXT, Knt_Miasto TEXT, Knt_KodPocztowy TEXT, Knt_Poczta TEXT, Knt_GLN TEXT, Knt_IdSisc TEXT,
  Knt_Telefon1 TEXT, Knt_Email TEXT, Knt_IdWewnetrzny TEXT, Knt_FplID INT, Knt_TerminPlat INT DEFAULT 0, Knt_Termin INT DEFAULT 0, Knt_KatId INT,
  Knt_KatZakID INT, Knt_Nieaktywny INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS BnkNazwy (BNa_BNaId INTEGER PRIMARY KEY, BNa_Nazwa1 TEXT, BNa_Swift TEXT);
CREATE TABLE IF NOT EXISTS FormyPlatnosci (FPl_FPlId INTEGER PRIMARY KEY, FPl_Nazwa TEXT, FPl_KSeFId INT, FPl_Termin INT DEFAULT 0, FPl_BRaId INT,
  FPl_NieAktywny INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS BnkZdarzenia (BZd_BZdID INTEGER PRIMARY KEY, BZd_DokumentTyp INT, BZd_DokumentID INT, BZd_FPlId INT, BZd_BRaID INT,
  BZd_PodmiotTyp INT, BZd_PodmiotID INT, BZd_Rozliczono INT, BZd_Rozliczono2 INT, BZd_DataReal DATETIME, BZd_Termin DATETIME, BZd_Kwota DECIMAL,
  BZd_KwotaRoz DECIMAL, BZd_Waluta TEXT);
CREATE TABLE IF NOT EXISTS BnkZapisy (BZp_BZpID INTEGER PRIMARY KEY, BZp_DataDok DATETIME, BZp_KursL DECIMAL, BZp_KursM DECIMAL);
CREATE TABLE IF NOT EXISTS BnkRozKwoty (BRK_BRKID INTEGER PRIMARY KEY, BRK_LDokTyp INT, BRK_LDokID INT, BRK_PDokTyp INT, BRK_PDokID INT,
  BRK_DataDok DATETIME, BRK_Kwota DECIMAL, BRK_Zaliczka INT DEFAULT 0);
CREATE TABLE IF NOT EXISTS Pieczatki (PC_PCID INTEGER PRIMARY KEY, PC_Aktualna INT, PC_Nazwa1 TEXT, PC_Nazwa2 TEXT, PC_Nazwa3 TEXT, PC_NipKraj TEXT,
  PC_NipE TEXT, PC_KrajISO TEXT, PC_Wojewodztwo TEXT, PC_Powiat TEXT, PC_Gmina TEXT, PC_Miasto TEXT, PC_Ulica TEXT, PC_NrDomu TEXT, PC_NrLokalu TEXT,
  PC_KodP TEXT, PC_Poczta TEXT, PC_Email TEXT, PC_Telefon TEXT, PC_PUESC TEXT, PC_BDO TEXT, PC_Regon TEXT, PC_KRS_Numer TEXT, PC_ILNGLNWlasny TEXT);
CREATE TABLE IF NOT EXISTS PieczatkiJS (PCJS_PCJSID INTEGER PRIMARY KEY, PCJS_Aktualna INT, PCJS_Nazwa1 TEXT, PCJS_Nazwa2 TEXT, PCJS_Nazwa3 TEXT,
  PCJS_NipKraj TEXT, PCJS_NipE TEXT, PCJS_KrajISO TEXT, PCJS_Wojewodztwo TEXT, PCJS_Powiat TEXT, PCJS_Gmina TEXT, PCJS_Miasto TEXT, PCJS_Ulica TEXT,
  PCJS_NrDomu TEXT, PCJS_NrLokalu TEXT, PCJS_KodP TEXT, PCJS_Poczta TEXT, PCJS_Email TEXT, PCJS_Telefon TEXT, PCJS_Regon TEXT);
CREATE TABLE IF NOT EXISTS CfgKlucze (CFK_CfkId INTEGER PRIMARY KEY, CFK_Nazwa TEXT, CFK_OkresOd DATETIME, CFK_OkresDo DATETIME);
CREATE TABLE IF NOT EXISTS CfgWartosci (CFW_CfwId INTEGER PRIMARY KEY, CFW_CfkId INT, CFW_Wartosc TEXT);
CREATE TABLE IF NOT EXISTS DaneBinarne (DAB_DABID INTEGER PRIMARY KEY, DAB_MagazynDanych INT, DAB_Typ INT, DAB_TwAID INT, DAB_Wartosc BLOB,
  DAB_NazwaPliku TEXT, DAB_TS_Zal DATETIME, DAB_TS_Mod DATETIME, DAB_OpeModKod TEXT, DAB_OpeModNazwisko TEXT, DAB_OpeZalKod TEXT, DAB_OpeZalNazwisko TEXT);
CREATE TABLE IF NOT EXISTS DokumentyKSeF (DKF_DKFID INTEGER PRIMARY KEY, DKF_Zrodlo INT, DKF_PodmiotMode INT, DKF_PodmiotTyp INT, DKF_PodmiotId INT,
  DKF_KodKraju TEXT, DKF_Wojewodztwo TEXT, DKF_Powiat TEXT, DKF_Gmina TEXT, DKF_Ulica TEXT, DKF_NrDomu TEXT, DKF_NrLokalu TEXT, DKF_Miejscowosc TEXT,
  DKF_KodPocztowy TEXT, DKF_Poczta TEXT, DKF_GLN TEXT, DKF_KatId INT, DKF_Kategoria TEXT, DKF_Typ INT, DKF_DataWystawienia DATETIME,
  DKF_DataPozyskania DATETIME, DKF_DataDostawy DATETIME, DKF_NumerDokumentu TEXT, DKF_NumerKSeF TEXT, DKF_NIP TEXT, DKF_NIPKraj TEXT,
  DKF_PelnaNazwa TEXT, DKF_Netto DECIMAL, DKF_VAT DECIMAL, DKF_Brutto DECIMAL, DKF_Waluta TEXT, DKF_Wartosc BLOB, DKF_WartoscXml BLOB, DKF_Html BLOB,
  DKF_Status INT, DKF_Ewidencja INT, DKF_Server INT, DKF_FplId INT, DKF_FplEID INT, DKF_TerminPlatnosci DATETIME, DKF_TerminPlatnosciE DATETIME,
  DKF_FormaPlatnosciKSeF TEXT, DKF_Email TEXT, DKF_Telefon TEXT, DKF_SchemaVersion TEXT, DKF_SystemCode TEXT);
CREATE TABLE IF NOT EXISTS KSeFTokens (KFT_KFTId INTEGER PRIMARY KEY, KFT_Token TEXT, KFT_Type INT, KFT_ValidUntil DATETIME, KFT_ContextId TEXT, KFT_OpeId INT);

-- The pre-send check of a sales document, as the host's procedure gives it: 0 when it may be sent,
-- else the number of the first refusal (3 cancelled, 5 draft, 4 original of a copy, 9 correction
-- kind not sent, 1 marked not to send, 2 issued in emergency mode, 7 sent with its receipt, 6 sent
-- awaiting its receipt) with the document's KSeF number.
CREATE VIEW IF NOT EXISTS KontrolaFakturKSeF AS SELECT TrN_TrNID AS TrNId,
  CASE WHEN TrN_Bufor < 0 THEN 3 WHEN TrN_Bufor > 0 THEN 5 WHEN TrN_Rodzaj = 302100 THEN 4 WHEN TrN_Korekta = 7 THEN 9
       WHEN TrN_NieWysylajDokumentuDoKSeF <> 0 THEN 1 WHEN TrN_KSeFTrybAwaryjny <> 0 THEN 2 WHEN TrN_KSeFStatusId = 2 THEN 7
       WHEN IFNULL(TrN_KSeFReferenceNumber, '') <> '' THEN 6 ELSE 0 END AS Status,
  IFNULL(TrN_NrKSeF, '') AS NrKSeF
FROM TraNag;
