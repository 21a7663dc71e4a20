-- The app's local database VELDARA.db: tables Favorite, Parametro and Tools, one Parametro row and a sample of tools matching the stand-in wheel-size data.
CREATE TABLE Favorite (
    fav_ID INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    fav_Make VARCHAR,
    fav_Year INTEGER,
    fav_Model VARCHAR,
    fav_Engine VARCHAR,
    fav_Tire VARCHAR,
    fav_MakeSlug VARCHAR,
    fav_YearSlug INTEGER,
    fav_ModelSlug VARCHAR,
    fav_EngineSlug VARCHAR,
    fav_TireSlug VARCHAR
);
CREATE TABLE Parametro (
    par_id INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    par_email VARCHAR,
    par_IMEI VARCHAR
);
CREATE TABLE Tools (
    to_ID INTEGER PRIMARY KEY AUTOINCREMENT NOT NULL,
    to_Type VARCHAR,
    to_Brand INTEGER,
    to_Number INTEGER,
    to_Description VARCHAR,
    to_Rangemin REAL,
    to_Rangemax REAL,
    to_Bolt INTEGER,
    to_Boltdiam REAL,
    to_BoltdiamMax REAL,
    to_Partnumber VARCHAR,
    to_Application VARCHAR,
    to_Current VARCHAR,
    to_Image VARCHAR
);
INSERT INTO Parametro (par_id, par_email, par_IMEI) VALUES (1, '', '');
INSERT INTO Tools (to_Type, to_Brand, to_Number, to_Description, to_Rangemin, to_Rangemax, to_Bolt, to_Boltdiam, to_BoltdiamMax, to_Partnumber, to_Application, to_Current, to_Image) VALUES
    ('Cone', 1, 101, 'Cone 54-62 mm', 54, 62, NULL, NULL, NULL, 'EZC-1101', 'Centres wheels with small hub bores on the balancer shaft.', 'Y', 'cone_small.png'),
    ('Cone', 1, 102, 'Cone 60-70 mm', 60, 70, NULL, NULL, NULL, 'EZC-1102', 'Centres wheels with medium hub bores on the balancer shaft.', 'Y', 'cone_medium.png'),
    ('Cone', 2, 103, 'Cone 63-71 mm', 63, 71, NULL, NULL, NULL, 'EZC-1103', 'Centres European wheels with medium hub bores on the balancer shaft.', 'Y', 'cone_medium.png'),
    ('Cone', 2, 199, 'Cone 62-71 mm (discontinued)', 62, 71, NULL, NULL, NULL, 'EZC-1199', 'Discontinued cone, replaced by EZC-1103.', 'N', 'cone_medium.png'),
    ('Collet', 1, 201, 'Collet 56-61 mm', 56, 61, NULL, NULL, NULL, 'EZL-2201', 'Grips the hub bore from inside for an exact centring of small bores.', 'Y', 'collet_small.png'),
    ('Collet', 1, 202, 'Collet 63-67 mm', 63, 67, NULL, NULL, NULL, 'EZL-2202', 'Grips the hub bore from inside for an exact centring of medium bores.', 'Y', 'collet_medium.png'),
    ('Collet', 2, 203, 'Collet 65-69 mm', 65, 69, NULL, NULL, NULL, 'EZL-2203', 'Grips the hub bore from inside for an exact centring of European bores.', 'Y', 'collet_medium.png'),
    ('Collet', 1, 204, 'Collet 71-75 mm', 71, 75, NULL, NULL, NULL, 'EZL-2204', 'Grips the hub bore from inside for an exact centring of large bores.', 'Y', 'collet_large.png'),
    ('Flange Plate', 2, 301, 'Flange plate 5 x 112', NULL, NULL, 5, 112, NULL, 'EZF-3301', 'Clamps the wheel by its bolt holes, used with a cone or collet.', 'Y', 'flange_plate.png'),
    ('Flange Plate', 1, 302, 'Flange plate 5 x 112 HD', NULL, NULL, 5, 112, NULL, 'EZF-3302', 'Clamps the wheel by its bolt holes, used with a cone or collet.', 'Y', 'flange_plate.png'),
    ('Flange Plate', 1, 303, 'Flange plate 5 x 120', NULL, NULL, 5, 120, NULL, 'EZF-3303', 'Clamps the wheel by its bolt holes, used with a cone or collet.', 'Y', 'flange_plate.png'),
    ('Speed Plate', 1, 401, 'Speed plate 5 bolts 110-115 mm', NULL, NULL, 5, 110, 115, 'EZS-4401', 'Mounts five-bolt wheels by their bolt holes in one step.', 'Y', 'speed_plate.png'),
    ('Speed Plate', 1, 402, 'Speed plate 4 bolts 98-108 mm', NULL, NULL, 4, 98, 108, 'EZS-4402', 'Mounts four-bolt wheels by their bolt holes in one step.', 'Y', 'speed_plate.png'),
    ('Kit', 1, 501, 'Kit 5 x 118-122, bore 70-76 mm', 70, 76, 5, 118, 122, 'EZK-5501', 'A cone and a plate together for large European wheels.', 'Y', 'kit.png'),
    ('Kit', 2, 502, 'Kit 5 x 114-115, bore 58-62 mm', 58, 62, 5, 114, 115, 'EZK-5502', 'A cone and a plate together for Japanese wheels.', 'Y', 'kit.png');
