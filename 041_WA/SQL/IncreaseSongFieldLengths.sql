-- Version 5.4.3: longer titles, authors, copyrights, roadmaps and file names. SQLite cannot widen a column, so the
-- table is made anew and its rows copied.
ALTER TABLE WA5Songs RENAME TO WA5SongsOld;
CREATE TABLE WA5Songs (
  SongID GUID PRIMARY KEY,
  SongNr INTEGER,
  Title VARCHAR(100),
  Author VARCHAR(100),
  FirstLine VARCHAR(100),
  Copyright VARCHAR(250),
  CCLINr VARCHAR(20),
  Active BOOLEAN,
  Songbook BOOLEAN,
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
  TimesUsed INTEGER,
  Updated TIMESTAMP
);
INSERT INTO WA5Songs (SongID, SongNr, Title, Author, FirstLine, Copyright, CCLINr, Active, Songbook, PriKey, AltKey, Tempo, TimeSig, Focus, Theme, Scripture, Roadmap, Overmap, Background, FileLink1, FileLink2, User1, User2, User3, User4, User5, Lyrics, Lyrics2, Info, Introduced, LastUsed, TimesUsed, Updated)
  SELECT SongID, SongNr, Title, Author, FirstLine, Copyright, CCLINr, Active, Songbook, PriKey, AltKey, Tempo, TimeSig, Focus, Theme, Scripture, Roadmap, Overmap, Background, FileLink1, FileLink2, User1, User2, User3, User4, User5, Lyrics, Lyrics2, Info, Introduced, LastUsed, TimesUsed, Updated FROM WA5SongsOld;
DROP TABLE WA5SongsOld;
