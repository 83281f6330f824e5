-- The shop's database. Runs at every start: it creates only what is missing.
CREATE TABLE IF NOT EXISTS Adresa (
    id_adresy INTEGER PRIMARY KEY AUTOINCREMENT,
    ulice TEXT, mesto TEXT, psc TEXT);
CREATE TABLE IF NOT EXISTS Firma (
    id_firmy INTEGER PRIMARY KEY AUTOINCREMENT,
    nazev TEXT NOT NULL, ico TEXT, dic TEXT,
    id_adresy INTEGER NOT NULL REFERENCES Adresa(id_adresy));
CREATE TABLE IF NOT EXISTS Role (
    id_role INTEGER PRIMARY KEY AUTOINCREMENT,
    nazev TEXT NOT NULL UNIQUE);
CREATE TABLE IF NOT EXISTS Zamestnanci (
    id_zamestnance INTEGER PRIMARY KEY AUTOINCREMENT,
    jmeno TEXT, prijmeni TEXT, login TEXT NOT NULL UNIQUE, heslo TEXT NOT NULL,
    id_role INTEGER NOT NULL REFERENCES Role(id_role));
CREATE TABLE IF NOT EXISTS Zakaznici (
    id_zakaznika INTEGER PRIMARY KEY AUTOINCREMENT,
    jmeno TEXT, prijmeni TEXT, telefon DECIMAL(18,0), email TEXT,
    id_adresy INTEGER REFERENCES Adresa(id_adresy));
CREATE TABLE IF NOT EXISTS Kategorie (
    id_kategorie INTEGER PRIMARY KEY AUTOINCREMENT,
    nazev TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS SazbyDPH (
    id_sazby INTEGER PRIMARY KEY AUTOINCREMENT,
    Nazev TEXT NOT NULL UNIQUE);
CREATE TABLE IF NOT EXISTS Dph (
    id_dph INTEGER PRIMARY KEY AUTOINCREMENT,
    id_sazby INTEGER NOT NULL REFERENCES SazbyDPH(id_sazby),
    hodnota DECIMAL(5,2) NOT NULL, platna_od DATETIME NOT NULL, platna_do DATETIME);
CREATE TABLE IF NOT EXISTS Zbozi (
    id_zbozi INTEGER PRIMARY KEY AUTOINCREMENT,
    nazev TEXT NOT NULL, popis TEXT, EAN INTEGER, ks INTEGER NOT NULL, obrazek BLOB, smazano DATETIME,
    id_kategorie INTEGER NOT NULL REFERENCES Kategorie(id_kategorie),
    id_sazby INTEGER NOT NULL REFERENCES SazbyDPH(id_sazby));
CREATE TABLE IF NOT EXISTS CenyZbozi (
    id_ceny INTEGER PRIMARY KEY AUTOINCREMENT,
    id_zbozi INTEGER NOT NULL REFERENCES Zbozi(id_zbozi),
    cena DECIMAL(18,2) NOT NULL, platna_od DATETIME NOT NULL, platna_do DATETIME);
CREATE TABLE IF NOT EXISTS StavyObjednavek (
    id_stavu INTEGER PRIMARY KEY AUTOINCREMENT,
    nazev TEXT NOT NULL);
CREATE TABLE IF NOT EXISTS Objednavky (
    id_objednavky INTEGER PRIMARY KEY AUTOINCREMENT,
    datumObjednani DATETIME NOT NULL,
    id_zakaznika INTEGER NOT NULL REFERENCES Zakaznici(id_zakaznika));
CREATE TABLE IF NOT EXISTS ObjednaneZbozi (
    id_objednavky INTEGER NOT NULL REFERENCES Objednavky(id_objednavky) ON DELETE CASCADE,
    id_zbozi INTEGER NOT NULL REFERENCES Zbozi(id_zbozi),
    mnozstvi INTEGER NOT NULL, dph DECIMAL(5,2) NOT NULL, cenaKs DECIMAL(18,2) NOT NULL,
    PRIMARY KEY (id_objednavky, id_zbozi));
CREATE TABLE IF NOT EXISTS HistorieStavuObjednavek (
    id_historie INTEGER PRIMARY KEY AUTOINCREMENT,
    id_objednavky INTEGER NOT NULL REFERENCES Objednavky(id_objednavky) ON DELETE CASCADE,
    id_stavu INTEGER NOT NULL REFERENCES StavyObjednavek(id_stavu),
    datum DATETIME NOT NULL);
CREATE TABLE IF NOT EXISTS ProdejniDoklady (
    id_prodejniho_dokladu INTEGER PRIMARY KEY AUTOINCREMENT,
    datum_cas DATETIME NOT NULL,
    id_zamestnance INTEGER NOT NULL REFERENCES Zamestnanci(id_zamestnance));
CREATE TABLE IF NOT EXISTS ZboziNaDokladu (
    id_prodejniho_dokladu INTEGER NOT NULL REFERENCES ProdejniDoklady(id_prodejniho_dokladu),
    id_zbozi INTEGER NOT NULL REFERENCES Zbozi(id_zbozi),
    mnozstvi INTEGER NOT NULL, dph DECIMAL(5,2) NOT NULL, cenaKs DECIMAL(18,2) NOT NULL,
    PRIMARY KEY (id_prodejniho_dokladu, id_zbozi));

-- Every new order starts in the state Přijatá.
CREATE TRIGGER IF NOT EXISTS NovaObjednavkaPrijata AFTER INSERT ON Objednavky
BEGIN
    INSERT INTO HistorieStavuObjednavek (id_objednavky, id_stavu, datum)
    VALUES (NEW.id_objednavky, 1, strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime'));
END;

-- What the goods export writes: goods not deleted, with category, current price and VAT rate.
CREATE VIEW IF NOT EXISTS exportZbozi AS
SELECT z.id_zbozi, z.nazev, z.popis, z.EAN, z.ks, k.nazev AS kategorie, c.cena, s.Nazev AS sazba_dph
FROM Zbozi z
JOIN Kategorie k ON k.id_kategorie = z.id_kategorie
JOIN SazbyDPH s ON s.id_sazby = z.id_sazby
LEFT JOIN CenyZbozi c ON c.id_zbozi = z.id_zbozi AND c.platna_do IS NULL
WHERE z.smazano IS NULL;

-- The rows the program needs. Names must stay as UzivatelskeRole, StatusOrderEnum and the
-- invoice and receipt spell them.
INSERT OR IGNORE INTO Role (id_role, nazev) VALUES (1, 'Administrator'), (2, 'Vedoucí'), (3, 'Prodavač');
INSERT OR IGNORE INTO StavyObjednavek (id_stavu, nazev) VALUES (1, 'Přijatá'), (2, 'Stornovaná'), (3, 'Vyřízená');
INSERT OR IGNORE INTO SazbyDPH (id_sazby, Nazev) VALUES (1, 'Standartní'), (2, 'Snížená');
INSERT OR IGNORE INTO Dph (id_dph, id_sazby, hodnota, platna_od) VALUES (1, 1, 1.21, '2013-01-01 00:00:00'), (2, 2, 1.15, '2013-01-01 00:00:00');
INSERT OR IGNORE INTO Adresa (id_adresy, ulice, mesto, psc) VALUES (1, 'Hlavní 1', 'Praha', '110 00');
INSERT OR IGNORE INTO Firma (id_firmy, nazev, ico, dic, id_adresy) VALUES (1, 'Obchod s.r.o.', '12345678', 'CZ12345678', 1);
INSERT OR IGNORE INTO Kategorie (id_kategorie, nazev) VALUES (1, 'Potraviny'), (2, 'Nápoje'), (3, 'Drogerie'), (4, 'Ostatní');
-- The first account: login admin, password admin.
INSERT OR IGNORE INTO Zamestnanci (id_zamestnance, jmeno, prijmeni, login, heslo, id_role)
VALUES (1, 'Správce', 'Systému', 'admin', 'fsVNsFmUQsWwkEg15/++6A==:1dTb2GZGjowG2RvXWzXMX/pWwCA=', 1);
