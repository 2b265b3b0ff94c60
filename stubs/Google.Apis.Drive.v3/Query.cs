// Stand-in for the Google Drive v3 client: reads the "q" search of a file list. Terms joined by "and":
// name = / != 'x', mimeType = / != 'x', 'id' in parents, trashed = / != true|false.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace Google.Apis.Drive.v3
{
    internal static class Query
    {
        private const string Quoted = @"'((?:[^'\\]|\\.)*)'";
        private static readonly Regex InParents = new Regex("^" + Quoted + @"\s+in\s+parents$", RegexOptions.IgnoreCase);
        private static readonly Regex Compare = new Regex(@"^(name|mimeType)\s*(=|!=)\s*" + Quoted + "$");
        private static readonly Regex Trashed = new Regex(@"^trashed\s*(=|!=)\s*(true|false)$");

        internal static Func<Data.File, bool> Parse(string q)
        {
            Func<Data.File, bool> test = file => true;
            if (string.IsNullOrWhiteSpace(q))
                return test;
            foreach (string term in SplitAnd(q))
            {
                Func<Data.File, bool> before = test, next = Term(term.Trim());
                test = file => before(file) && next(file);
            }
            return test;
        }

        private static Func<Data.File, bool> Term(string term)
        {
            Match m = InParents.Match(term);
            if (m.Success)
            {
                string parent = Unescape(m.Groups[1].Value);
                return file => file.Parents != null && file.Parents.Contains(parent);
            }
            m = Compare.Match(term);
            if (m.Success)
            {
                bool field = m.Groups[1].Value == "name", equal = m.Groups[2].Value == "=";
                string value = Unescape(m.Groups[3].Value);
                return file => ((field ? file.Name : file.MimeType) == value) == equal;
            }
            m = Trashed.Match(term);
            if (m.Success)
            {
                bool value = m.Groups[2].Value == "true", equal = m.Groups[1].Value == "=";
                return file => ((file.Trashed == true) == value) == equal;
            }
            throw LocalDrive.Error(HttpStatusCode.BadRequest, "Invalid Value: " + term);
        }

        // Splits at each " and " outside quotes.
        private static IEnumerable<string> SplitAnd(string q)
        {
            bool quoted = false;
            int start = 0;
            for (int i = 0; i < q.Length; i++)
            {
                if (q[i] == '\\')
                    i++;
                else if (q[i] == '\'')
                    quoted = !quoted;
                else if (!quoted && string.Compare(q, i, " and ", 0, 5, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    yield return q.Substring(start, i - start);
                    start = i + 5;
                    i += 4;
                }
            }
            yield return q.Substring(start);
        }

        private static string Unescape(string value) => Regex.Replace(value, @"\\(.)", "$1");
    }
}
