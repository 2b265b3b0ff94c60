-- Song reports restricted by date: the songs used in a set between {1} and {2} (yyyy-MM-dd), their use in that time
-- and the first time each was used at all.
select {0}, count(U.SetID) as TimesUsed, max(U.SetDate) as LastUsed,
  (select min(ST2.SetDate) from WA5SetSng SS2 join WA5Sets ST2 on ST2.SetID = SS2.SetID
   where SS2.SongID = S.SongID and ST2.CntUsage = 1) as Introduced1
from WA5Songs S
  join (select SS.SongID, ST.SetID, ST.SetDate from WA5SetSng SS join WA5Sets ST on ST.SetID = SS.SetID
        where ST.CntUsage = 1 and date(ST.SetDate) between '{1}' and '{2}') U on U.SongID = S.SongID
group by S.SongID
