-- Stand-in for the accounting host's configuration database (schema CDN), printouts area: the printout
-- definitions (engine type, stored definition, maybe compressed, saved parameters, whether the application's
-- filter and sorting are ignored).
CREATE TABLE Wydruki (Wdr_ID INTEGER, Wdr_Standardowy INTEGER DEFAULT 0, Wdr_Nazwa TEXT, Wdr_Parametry TEXT, Wdr_Definicja TEXT, Wdr_Kompresja INTEGER DEFAULT 0,
  Wdr_Typ INTEGER, Wdr_IgnorujFiltrApp INTEGER DEFAULT 0, Wdr_IgnorujKluczApp INTEGER DEFAULT 0, PRIMARY KEY (Wdr_ID, Wdr_Standardowy));
