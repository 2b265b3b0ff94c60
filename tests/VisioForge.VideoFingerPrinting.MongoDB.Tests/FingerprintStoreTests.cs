using System;
using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace VisioForge.VideoFingerPrinting.MongoDB.Tests
{
    public class FingerprintStoreTests : IDisposable
    {
        // The MongoDB stand-in on this machine, on a free port.
        private readonly MongoServer.Server server = new MongoServer.Server(IPAddress.Loopback, 0);

        public void Dispose()
        {
            server.Dispose();
        }

        private VideoFingerprintDB Open()
        {
            return new VideoFingerprintDB("fingerprints", "mongodb://" + server.EndPoint + "/?connectTimeoutMS=5000&serverSelectionTimeoutMS=5000");
        }

        /// <summary>
        /// Fingerprint data larger than one GridFS chunk (255 KiB), so that it is stored and read back in parts.
        /// </summary>
        private static VFPFingerPrint Fingerprint(string name, int seed)
        {
            var data = new byte[300 * 1024];
            new Random(seed).NextBytes(data);
            return new VFPFingerPrint { Data = data, ID = Guid.NewGuid(), OriginalFilename = name, Duration = TimeSpan.FromSeconds(seed) };
        }

        [Fact]
        public void GridFSStoresLoadsAndDeletesFingerprints()
        {
            var first = Fingerprint("first.mp4", 1);
            var second = Fingerprint("second.mp4", 2);
            var store = Open();
            store.Upload(first);
            store.Upload(second);

            var loaded = Open();
            Assert.True(loaded.LoadFromDB());
            Assert.Equal(new[] { first.ID, second.ID }.OrderBy(i => i), loaded.Items.Select(i => i.ID).OrderBy(i => i));
            Assert.Equal(first.Data, loaded.Items.Single(i => i.ID == first.ID).Data);

            loaded.RemoveByID(first.ID.ToString());
            loaded.RemoveByName("SECOND.MP4");
            Assert.Empty(loaded.Items);
            var reloaded = Open();
            Assert.True(reloaded.LoadFromDB());
            Assert.Empty(reloaded.Items);
        }

        [Fact]
        public void RemoveAllEmptiesTheStoreAndRemovingFromTheListOnlyKeepsIt()
        {
            var store = Open();
            var kept = Fingerprint("kept.mp4", 3);
            store.Upload(kept);
            store.Upload(Fingerprint("other.mp4", 4));
            store.LoadFromDB();

            store.RemoveByID(kept.ID.ToString(), false);
            var reloaded = Open();
            reloaded.LoadFromDB();
            Assert.Equal(2, reloaded.Items.Count);

            store.RemoveAll();
            reloaded.LoadFromDB();
            Assert.Empty(reloaded.Items);
        }

        [Fact]
        public void FolderStoreLoadsEveryFingerprintFileBelowTheFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(folder, "sub"));
            var first = Fingerprint("first.mp4", 5);
            first.Save(Path.Combine(folder, "first.vsigx"));
            Fingerprint("second.mp4", 6).Save(Path.Combine(folder, "sub", "second.VSIGX"));
            File.WriteAllText(Path.Combine(folder, "notes.txt"), "not a fingerprint");

            var store = Open();
            store.LoadFromFolder(folder);

            Assert.Equal(new[] { "first.mp4", "second.mp4" }, store.Items.Select(i => i.OriginalFilename).OrderBy(n => n));
            Assert.Equal(first.Data, store.Items.Single(i => i.ID == first.ID).Data);
            Directory.Delete(folder, true);
        }
    }
}
