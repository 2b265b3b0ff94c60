-- Song reports: the chosen song columns ({0}) and each song's use in the sets that count usage.
select {0}, count(U.SetID) as TimesUsed, max(U.SetDate) as LastUsed, min(U.SetDate) as Introduced1
from WA5Songs S
  left join (select SS.SongID, ST.SetID, ST.SetDate from WA5SetSng SS join WA5Sets ST on ST.SetID = SS.SetID
             where ST.CntUsage = 1) U on U.SongID = S.SongID
group by S.SongID
