using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using VisioForge.Types;

namespace VisioForge.VideoFingerPrinting
{
    /// <summary>
    /// Fingerprint object.
    /// </summary>
    public class VFPFingerPrint
    {
        /// <summary>
        /// Gets or sets fingerprint data.
        /// </summary>
        public byte[] Data { get; set; }

        /// <summary>
        /// Gets or sets fingerprint duration.
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Gets or sets fingerprint ID.
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the original filename.
        /// </summary>
        public string OriginalFilename { get; set; }

        /// <summary>
        /// Gets or sets original file duration.
        /// </summary>
        public TimeSpan OriginalDuration { get; set; }

        /// <summary>
        /// Gets or sets user tag.
        /// </summary>
        public string Tag { get; set; }

        /// <summary>
        /// Gets or sets video width.
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Gets or sets video height.
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Gets or sets video frame rate.
        /// </summary>
        public double FrameRate { get; set; }

        /// <summary>
        /// Gets or sets ignored areas (for compare &amp; search).
        /// </summary>
        public List<VFRect> IgnoredAreas { get; set; }

        /// <summary>
        /// Finalizes an instance of the <see cref="VFPFingerPrint"/> class.
        /// </summary>
        ~VFPFingerPrint()
        {
            // Only drops the managed reference. The object holds no native memory to release.
            this.Data = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VFPFingerPrint"/> class.
        /// </summary>
        public VFPFingerPrint()
        {
            // IgnoredAreas starts as an empty list, never null. It is replaced if the loaded data
            // carries a value.
            this.IgnoredAreas = new List<VFRect>();
        }

        /// <summary>
        /// Load fingerprint from file.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns>Fingerprint object.</returns>
        public static VFPFingerPrint Load(string filename)
        {
            // The file is read as BSON in the format written by Save. Data, IgnoredAreas and the
            // other public properties all round-trip.
            using (var fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                var reader = new BsonReader(fs);
                var serializer = new JsonSerializer();
                return serializer.Deserialize<VFPFingerPrint>(reader);
            }
        }

        /// <summary>
        /// Load fingerprint from byte array.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns>Fingerprint object.</returns>
        public static VFPFingerPrint Load(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            {
                var reader = new BsonReader(ms);
                var serializer = new JsonSerializer();
                return serializer.Deserialize<VFPFingerPrint>(reader);
            }
        }

        /// <summary>
        /// Saves the object.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public void Save(string filename)
        {
            // The old file is deleted before writing, so a failure while saving leaves no file
            // behind.
            if (File.Exists(filename))
            {
                File.Delete(filename);
            }

            this.SaveBSON(filename);
        }

        /// <summary>
        /// Saves the instance.
        /// </summary>
        /// <returns>Serialized data.</returns>
        public byte[] Save()
        {
            return this.SaveBSON();
        }

        /// <summary>
        /// Saves the instance.
        /// </summary>
        /// <param name="filename">The filename.</param>
        private void SaveBSON(string filename)
        {
            var ms = new MemoryStream();

            var serializer = new JsonSerializer();
            var writer = new BsonWriter(ms);
            serializer.Serialize(writer, this);

            // ToArray returns the whole buffer whatever the position, so the seek does not change
            // the bytes written.
            ms.Seek(0, SeekOrigin.Begin);
            File.WriteAllBytes(filename, ms.ToArray());

            ms.Dispose();
        }

        /// <summary>
        /// Saves the instance.
        /// </summary>
        /// <returns>Serialized data.</returns>
        private byte[] SaveBSON()
        {
            var ms = new MemoryStream();

            var serializer = new JsonSerializer();
            var writer = new BsonWriter(ms);
            serializer.Serialize(writer, this);

            ms.Seek(0, SeekOrigin.Begin);
            var result = ms.ToArray();

            ms.Dispose();

            return result;
        }
    }
}
