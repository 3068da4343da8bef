-- The master database that the build turns into db/meteosyn.sdf (an SQLite file, see
-- stubs/SqlServerCe): the tables of the mappings, the countries that the web stand-in covers with
-- their bounds, and the schema version. Locations come from the weather files.
CREATE TABLE Location (ID TEXT PRIMARY KEY, FileName TEXT, WmoId TEXT, Name TEXT, Country TEXT, State TEXT,
  Lat REAL, Lon REAL, Alt REAL, TZone REAL, PCode TEXT, DSource TEXT, TStart INTEGER, TEnd INTEGER,
  GStart INTEGER, GEnd INTEGER, Gm REAL, Tm REAL, Fm REAL);
CREATE TABLE Country (ID TEXT PRIMARY KEY, wmo2 TEXT, wmo3 TEXT, deu TEXT, eng TEXT, fra TEXT, ita TEXT, esp TEXT);
CREATE TABLE Bounding (ID TEXT PRIMARY KEY, Iso2 TEXT, West REAL, East REAL, North REAL, South REAL);
CREATE TABLE DbVersion (ID TEXT PRIMARY KEY, Version TEXT, DateApplied TEXT, Description TEXT);

INSERT INTO Country VALUES ('6f1c2a10-0000-4000-8000-000000000001', 'DE', 'DEU', 'Deutschland', 'Germany', 'Allemagne', 'Germania', 'Alemania');
INSERT INTO Country VALUES ('6f1c2a10-0000-4000-8000-000000000002', 'AT', 'AUT', 'Österreich', 'Austria', 'Autriche', 'Austria', 'Austria');
INSERT INTO Country VALUES ('6f1c2a10-0000-4000-8000-000000000003', 'CH', 'CHE', 'Schweiz', 'Switzerland', 'Suisse', 'Svizzera', 'Suiza');
INSERT INTO Country VALUES ('6f1c2a10-0000-4000-8000-000000000004', 'FR', 'FRA', 'Frankreich', 'France', 'France', 'Francia', 'Francia');
INSERT INTO Country VALUES ('6f1c2a10-0000-4000-8000-000000000005', 'IT', 'ITA', 'Italien', 'Italy', 'Italie', 'Italia', 'Italia');

INSERT INTO Bounding VALUES ('6f1c2a10-0000-4000-8000-000000000101', 'DE', 5.8663, 15.0419, 55.0581, 47.2701);
INSERT INTO Bounding VALUES ('6f1c2a10-0000-4000-8000-000000000102', 'AT', 9.5359, 17.1608, 49.0205, 46.3723);
INSERT INTO Bounding VALUES ('6f1c2a10-0000-4000-8000-000000000103', 'CH', 5.9567, 10.4921, 47.8085, 45.8179);
INSERT INTO Bounding VALUES ('6f1c2a10-0000-4000-8000-000000000104', 'FR', -5.1423, 9.5616, 51.0890, 41.3337);
INSERT INTO Bounding VALUES ('6f1c2a10-0000-4000-8000-000000000105', 'IT', 6.6149, 18.5135, 47.0952, 36.6528);

INSERT INTO DbVersion VALUES ('6f1c2a10-0000-4000-8000-000000000201', '1.0', '2026-12-13 00:00:00', 'master database');
