-- Stand-in for the accounting host's company database (schema CDN), trade area: the products' EAN codes
-- (the products, CDN.Towary, are shared with other areas and stand in core.sql).
CREATE TABLE TwrEan (TwE_TwEId INTEGER PRIMARY KEY, TwE_TwrId INTEGER, TwE_EAN TEXT);
