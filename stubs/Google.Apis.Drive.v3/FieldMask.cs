// Stand-in for the Google Drive v3 client: reads a request's "fields" parameter, e.g. "files(id, name), nextPageToken",
// so that a response carries only the fields asked for.
using System.Collections.Generic;
using System.Text;

namespace Google.Apis.Drive.v3
{
    internal sealed class FieldMask
    {
        private readonly Dictionary<string, FieldMask> parts = new Dictionary<string, FieldMask>();
        private bool all;

        private static FieldMask All => new FieldMask { all = true };

        // An empty mask stands for the defaults given.
        internal static FieldMask Parse(string fields, string defaults)
        {
            string text = string.IsNullOrWhiteSpace(fields) ? defaults : fields;
            int position = 0;
            return Read(text, ref position);
        }

        private static FieldMask Read(string text, ref int position)
        {
            var mask = new FieldMask();
            var name = new StringBuilder();
            while (position < text.Length)
            {
                char c = text[position++];
                if (c == '(')
                {
                    mask.parts[name.ToString().Trim()] = Read(text, ref position);
                    name.Clear();
                }
                else if (c == ',' || c == ')')
                {
                    mask.Add(name);
                    if (c == ')')
                        return mask;
                }
                else
                {
                    name.Append(c);
                }
            }
            mask.Add(name);
            return mask;
        }

        private void Add(StringBuilder name)
        {
            string field = name.ToString().Trim();
            name.Clear();
            if (field == "*")
                all = true;
            else if (field.Length > 0 && !parts.ContainsKey(field))
                parts[field] = All;
        }

        internal bool Has(string field) => all || parts.ContainsKey(field);

        // The fields asked for inside a field's brackets; all of them when it has none.
        internal FieldMask Inside(string field) => all ? All : parts[field];
    }
}
