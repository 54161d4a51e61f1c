-- The program's database (DATA/configdada.mdb), read through the OleDb stand-in in stubs/OleDb.
CREATE TABLE WebUrl (
    wID INTEGER PRIMARY KEY AUTOINCREMENT,
    wName TEXT,
    wValues TEXT,
    wstat INTEGER,
    wEmail TEXT,
    wJkTime INTEGER DEFAULT 5
);
CREATE TABLE CheckWebLog (
    L_ID INTEGER PRIMARY KEY AUTOINCREMENT,
    L_Email TEXT,
    L_WebName TEXT,
    L_WebURL TEXT,
    L_State TEXT,
    L_Type INTEGER,
    L_DistinguishStr TEXT,
    L_DateTime TEXT DEFAULT (datetime('now', 'localtime')),
    L_Sendif TEXT
);
CREATE TABLE Systems_LOG (
    X_DateTime TEXT,
    X_Name TEXT,
    X_MiaoShu TEXT
);
CREATE TABLE JianKong_LOG (
    J_ID INTEGER PRIMARY KEY AUTOINCREMENT,
    J_DateTime TEXT,
    J_Name TEXT,
    J_Link TEXT,
    J_Return TEXT
);
CREATE TABLE Emial_Tel (
    ET_ID INTEGER PRIMARY KEY AUTOINCREMENT,
    ET_Email TEXT,
    ET_Tel TEXT,
    ET_Web TEXT
);
