/*
 * Keeps a list of video fingerprints in memory and stores it as one BSON document through
 * Newtonsoft.Json, with Load and Save as the round trip. An entry is found by its source filename
 * together with its set of ignored areas, so the same file fingerprinted with a different mask
 * counts as a different entry. ContainsFile and GetFingerprint use the same matching rule, and
 * CompareIgnoreAreas decides the area part of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;

namespace VisioForge.VideoFingerPrinting
{
    public class VFPFingerPrintDB
    {
        public List<VFPFingerPrint> Items { get; set; }

        ~VFPFingerPrintDB()
        {
            this.Items = null;
        }

        /// <summary>
        /// Starts with an empty list, so Items can be used before anything is added;
        /// Newtonsoft.Json also calls this constructor when loading.
        /// </summary>
        public VFPFingerPrintDB()
        {
            this.Items = new List<VFPFingerPrint>();
        }

        public void Save(string filename)
        {
            MemoryStream ms = new MemoryStream();
            JsonSerializer serializer = new JsonSerializer();
            BsonWriter writer = new BsonWriter(ms);
            serializer.Serialize(writer, this);
            ms.Seek(0, SeekOrigin.Begin);
            // ToArray returns only the written bytes of the BSON document.
            File.WriteAllBytes(filename, ms.ToArray());
            ms.Dispose();
        }

        /// <summary>
        /// Any failure, such as a missing file or unreadable data, is printed to the console and
        /// returns a new empty database instead of throwing.
        /// </summary>
        public static VFPFingerPrintDB Load(string filename)
        {
            try
            {
                using (FileStream fileReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    BsonReader reader = new BsonReader(fileReader);

                    JsonSerializer serializer = new JsonSerializer();
                    return serializer.Deserialize<VFPFingerPrintDB>(reader);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return new VFPFingerPrintDB();
            }
        }

        public bool ContainsFile(VFPFingerprintSource source)
        {
            foreach (var it in this.Items)
            {
                // The areas match when both lists are the same reference, which includes both
                // being null, or when both are non-null and hold the same rectangles; a null list
                // never matches an empty one.
                if (it.OriginalFilename == source.Filename &&
                    (it.IgnoredAreas == source.IgnoredAreas ||
                     (it.IgnoredAreas != null && source.IgnoredAreas != null &&
                      CompareIgnoreAreas(it.IgnoredAreas, source.IgnoredAreas))))
                {
                    return true;
                }
            }

            return false;
        }

        public VFPFingerPrint GetFingerprint(VFPFingerprintSource source)
        {
            foreach (var it in this.Items)
            {
                if (it.OriginalFilename == source.Filename &&
                    (it.IgnoredAreas == source.IgnoredAreas ||
                     (it.IgnoredAreas != null && source.IgnoredAreas != null &&
                      CompareIgnoreAreas(it.IgnoredAreas, source.IgnoredAreas))))
                {
                    return it;
                }
            }

            return null;
        }

        /// <summary>
        /// Order does not matter: the counts must be equal and each rectangle of areas1 must be
        /// found in areas2 by Contains. Duplicates are not counted, so [A, A] and [A, B] also
        /// match.
        /// </summary>
        static bool CompareIgnoreAreas(List<VisioForge.Types.VFRect> areas1, List<VisioForge.Types.VFRect> areas2)
        {
            if (areas1.Count == 0 &&
                areas2.Count == 0)
            {
                return true;
            }

            if (areas1.Count != areas2.Count)
            {
                return false;
            }

            foreach (var it in areas1)
            {
                if (!areas2.Contains(it))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
