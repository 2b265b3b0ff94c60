-- The server's tables (MySQL or MariaDB) for the online synchronization: the dataset's tables without the 5 in
-- their names. Keys are 36-character text, flags 'Y'/'N', dates DATE and change times DATETIME (UTC).
-- The journal numbers its entries itself.
CREATE TABLE WASongs (
  SongID CHAR(36) NOT NULL PRIMARY KEY,
  SongNr INT,
  Title VARCHAR(100),
  Author VARCHAR(100),
  FirstLine VARCHAR(100),
  Copyright VARCHAR(250),
  CCLINr VARCHAR(20),
  Active CHAR(1),
  Songbook CHAR(1),
  PriKey VARCHAR(5),
  AltKey VARCHAR(5),
  Tempo VARCHAR(20),
  TimeSig VARCHAR(10),
  Focus VARCHAR(30),
  Theme VARCHAR(50),
  Scripture VARCHAR(100),
  Roadmap VARCHAR(250),
  Overmap VARCHAR(250),
  Background VARCHAR(250),
  FileLink1 VARCHAR(250),
  FileLink2 VARCHAR(250),
  User1 VARCHAR(50),
  User2 VARCHAR(50),
  User3 VARCHAR(50),
  User4 VARCHAR(50),
  User5 VARCHAR(50),
  Lyrics TEXT,
  Lyrics2 TEXT,
  Info TEXT,
  Introduced DATE,
  LastUsed DATE,
  TimesUsed INT,
  Updated DATETIME
);
CREATE TABLE WAChords (
  UID CHAR(36) NOT NULL PRIMARY KEY,
  Chord VARCHAR(10),
  Fret VARCHAR(2),
  F0S1 VARCHAR(1), F0S2 VARCHAR(1), F0S3 VARCHAR(1), F0S4 VARCHAR(1), F0S5 VARCHAR(1), F0S6 VARCHAR(1),
  F1S1 VARCHAR(1), F1S2 VARCHAR(1), F1S3 VARCHAR(1), F1S4 VARCHAR(1), F1S5 VARCHAR(1), F1S6 VARCHAR(1),
  F2S1 VARCHAR(1), F2S2 VARCHAR(1), F2S3 VARCHAR(1), F2S4 VARCHAR(1), F2S5 VARCHAR(1), F2S6 VARCHAR(1),
  F3S1 VARCHAR(1), F3S2 VARCHAR(1), F3S3 VARCHAR(1), F3S4 VARCHAR(1), F3S5 VARCHAR(1), F3S6 VARCHAR(1),
  F4S1 VARCHAR(1), F4S2 VARCHAR(1), F4S3 VARCHAR(1), F4S4 VARCHAR(1), F4S5 VARCHAR(1), F4S6 VARCHAR(1),
  F5S1 VARCHAR(1), F5S2 VARCHAR(1), F5S3 VARCHAR(1), F5S4 VARCHAR(1), F5S5 VARCHAR(1), F5S6 VARCHAR(1),
  Updated DATETIME
);
CREATE TABLE WASngCrd (
  UID CHAR(36) NOT NULL PRIMARY KEY,
  SongID CHAR(36),
  ChordID CHAR(36),
  Updated DATETIME
);
CREATE TABLE WAMember (
  MemberID CHAR(36) NOT NULL PRIMARY KEY,
  FName VARCHAR(30),
  LName VARCHAR(30),
  FullName VARCHAR(60),
  PriRole VARCHAR(50),
  Email VARCHAR(100),
  Phone VARCHAR(30),
  BirthDate DATE,
  Active CHAR(1),
  Notes TEXT,
  Updated DATETIME
);
CREATE TABLE WASets (
  SetID CHAR(36) NOT NULL PRIMARY KEY,
  SetDate DATE,
  Descr VARCHAR(250),
  LeaderID CHAR(36),
  CntUsage CHAR(1),
  Notes TEXT,
  Updated DATETIME
);
CREATE TABLE WASetSng (
  SetSngID CHAR(36) NOT NULL PRIMARY KEY,
  SetID CHAR(36),
  SongID CHAR(36),
  ListPos INT,
  TheText VARCHAR(50),
  PriKey VARCHAR(5),
  Bitmap VARCHAR(250),
  TxtDisplay TEXT,
  Comments TEXT,
  FontName VARCHAR(50),
  FontSize INT,
  FontStyle INT,
  FontColor INT,
  Single INT,
  Projection INT,
  Print INT,
  Arrange INT,
  Recording INT,
  Updated DATETIME
);
CREATE TABLE WASetMem (
  SetMemID CHAR(36) NOT NULL PRIMARY KEY,
  SetID CHAR(36),
  MemberID CHAR(36),
  ListPos INT,
  Role VARCHAR(50),
  Updated DATETIME
);
CREATE TABLE WATeam (
  TeamID CHAR(36) NOT NULL PRIMARY KEY,
  TeamName VARCHAR(50),
  Notes TEXT,
  Updated DATETIME
);
CREATE TABLE WATemMem (
  TeamMemID CHAR(36) NOT NULL PRIMARY KEY,
  TeamID CHAR(36),
  MemberID CHAR(36),
  Updated DATETIME
);
CREATE TABLE WAJournal (
  ID INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  TableName VARCHAR(20),
  TableID CHAR(36),
  TableAction INT,
  TableTime DATETIME
);
