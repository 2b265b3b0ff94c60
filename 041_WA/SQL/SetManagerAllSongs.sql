-- The set manager's song list: each song used in a set that counts usage, how often and when last ({0}: the
-- Active filter). Songs never used are added by the set manager itself.
select S.SongID, S.Title, S.SongNr, S.Author, S.PriKey, S.AltKey, S.TimeSig, S.Tempo, S.Theme, S.FirstLine,
  S.CCLINr, S.Roadmap, S.Overmap, S.Background, S.Active,
  count(ST.SetID) as TimesUsed, max(ST.SetDate) as LastUsed
from WA5Songs S
  join WA5SetSng SS on SS.SongID = S.SongID
  join WA5Sets ST on ST.SetID = SS.SetID
where ST.CntUsage = 1 {0}
group by S.SongID
order by S.Title
