/*
 * Holds a fingerprint record in an older layout: the raw fingerprint bytes, metadata about the
 * source video, and its ignored areas. Each instance is converted to and from a BSON document with
 * Newtonsoft.Json, either through a file or through a byte array. The overloads pair up, so bytes
 * from Save() can be read back by Load(byte[]) and a file from Save(string) by Load(string).
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using VisioForge.Types;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Legacy fingerprint
    /// </summary>
    public class VFPFingerPrintV11
    {
        /// <summary>
        /// Opaque fingerprint bytes, which BSON stores as a single binary value.
        /// </summary>
        public byte[] Data { get; set; }

        public long Duration { get; set; }

        public Guid ID { get; set; }

        public string OriginalFilename { get; set; }

        public long OriginalDuration { get; set; }

        public string Tag { get; set; }

        public int Width { get; set; }
        
        public int Height { get; set; }

        public double FrameRate { get; set; }

        public List<VFRect> IgnoredAreas { get; set; }

        ~VFPFingerPrintV11()
        {
            this.Data = null;
        }

        /// <summary>
        /// Deserialization runs this constructor first, so data without an IgnoredAreas field still
        /// gives an empty list rather than null.
        /// </summary>
        public VFPFingerPrintV11()
        {
            IgnoredAreas = new List<VFRect>();
        }

        public static VFPFingerPrintV11 Load(string filename)
        {
            using (FileStream fileReader = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                BsonReader reader = new BsonReader(fileReader);

                JsonSerializer serializer = new JsonSerializer();
                return serializer.Deserialize<VFPFingerPrintV11>(reader);
            }
        }

        public static VFPFingerPrintV11 Load(byte[] data)
        {
            using (MemoryStream memoryReader = new MemoryStream(data))
            {
                BsonReader reader = new BsonReader(memoryReader);

                JsonSerializer serializer = new JsonSerializer();
                return serializer.Deserialize<VFPFingerPrintV11>(reader);
            }
        }

        /// <summary>
        /// Any existing file is deleted first, then SaveBSON(string) writes the whole document.
        /// </summary>
        public void Save(string filename)
        {
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            SaveBSON(filename);
        }

        public byte[] Save()
        {
            return SaveBSON();
        }

        private void SaveBSON(string filename)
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
        /// Same serialization as SaveBSON(string), but the bytes are returned instead of written,
        /// in the form Load(byte[]) accepts.
        /// </summary>
        private byte[] SaveBSON()
        {
            MemoryStream ms = new MemoryStream();
            JsonSerializer serializer = new JsonSerializer();
            BsonWriter writer = new BsonWriter(ms);
            serializer.Serialize(writer, this);
            ms.Seek(0, SeekOrigin.Begin);
            // The returned array holds exactly the serialized data.
            var res = ms.ToArray();
            ms.Dispose();
            return res;
        }
    }
}
