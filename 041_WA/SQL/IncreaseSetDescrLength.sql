-- Version 5.1: a set description holds up to 250 characters. SQLite cannot widen a column, so the table is made anew
-- and its rows copied.
ALTER TABLE WA5Sets RENAME TO WA5SetsOld;
CREATE TABLE WA5Sets (
  SetID GUID PRIMARY KEY,
  SetDate DATE,
  Descr VARCHAR(250),
  LeaderID GUID,
  CntUsage BOOLEAN,
  Notes TEXT,
  Updated TIMESTAMP
);
INSERT INTO WA5Sets (SetID, SetDate, Descr, LeaderID, CntUsage, Notes, Updated)
  SELECT SetID, SetDate, Descr, LeaderID, CntUsage, Notes, Updated FROM WA5SetsOld;
DROP TABLE WA5SetsOld;
