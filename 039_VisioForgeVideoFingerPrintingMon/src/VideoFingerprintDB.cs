/*
 * Keeps an in-memory list of VFPFingerPrint objects and mirrors it to MongoDB GridFS, where each
 * fingerprint is stored as one file named after its ID. Every constructor opens the named database
 * and a GridFS bucket on it, which all later reads, uploads and deletes share. The list is filled
 * either by LoadFromDB, which replaces it with stored fingerprints, or by LoadFromFolder, which
 * appends ones read from disk. The removal methods take entries out of the list and, if asked, out
 * of the bucket, while Upload and RemoveAll touch only the bucket.
 */
using MongoDB.Driver;
using MongoDB.Driver.GridFS;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VisioForge.VideoFingerPrinting.MongoDB
{
    public class VideoFingerprintDB
    {
        private readonly MongoClient _mongoClient;
        private readonly IMongoDatabase _mongoDB;
        private readonly GridFSBucket _mongoBucket;

        /// <summary>
        /// The fingerprint list that the load, remove and MaxAdDuration methods work on.
        /// </summary>
        public List<VFPFingerPrint> Items { get; } = new List<VFPFingerPrint>();

        public VideoFingerprintDB(string dbname)
        {
            MongoClientSettings settings1 = new MongoClientSettings();
            _mongoClient = new MongoClient(settings1);
            _mongoDB = _mongoClient.GetDatabase(dbname);
            _mongoBucket = new GridFSBucket(_mongoDB);
        }

        public VideoFingerprintDB(string dbname, string connectionString)
        {
            _mongoClient = new MongoClient(connectionString);
            _mongoDB = _mongoClient.GetDatabase(dbname);
            _mongoBucket = new GridFSBucket(_mongoDB);
        }

        public VideoFingerprintDB(string dbname, MongoClientSettings settings)
        {
            _mongoClient = new MongoClient(settings);
            _mongoDB = _mongoClient.GetDatabase(dbname);
            _mongoBucket = new GridFSBucket(_mongoDB);
        }

        public bool LoadFromDB()
        {
            try
            {
                // The list is cleared first, so a failure partway through leaves it holding only
                // the fingerprints loaded before the exception.
                Items.Clear();

                // This date bound matches any file uploaded on or after the start of 2000 UTC, so
                // in practice the search returns every file in the bucket, newest first.
                var filter = Builders<GridFSFileInfo>.Filter.And(
                    Builders<GridFSFileInfo>.Filter.Gte(x => x.UploadDateTime, new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)));

                var sort = Builders<GridFSFileInfo>.Sort.Descending(x => x.UploadDateTime);
                var options = new GridFSFindOptions { Sort = sort };

                using (var cursor = _mongoBucket.Find(filter, options))
                {
                    // ToList reads all file records before any download starts, and each file's
                    // bytes are then turned back into a fingerprint.
                    foreach (var doc in cursor.ToList())
                    {
                        var fp = VFPFingerPrint.Load(_mongoBucket.DownloadAsBytes(doc.Id));
                        Items.Add(fp);                        
                    }
                }
                
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool LoadFromFolder(string folder)
        {
            // Results are appended without clearing Items, and any exception from loading a file
            // reaches the caller instead of producing false.
            IEnumerable<string> fpfiles = SearchFingerprintsInFolder(folder);

            foreach (var fp in fpfiles)
            {
                var fingerprint = VFPFingerPrint.Load(fp);
                Items.Add(fingerprint);
            }

            return true;
        }

        public static IEnumerable<string> SearchFingerprintsInFolder(string folder)
        {
            // A missing folder is created, so the search then returns an empty list rather than
            // failing.
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            var hdi = new DirectoryInfo(folder);

            // Searches subfolders too and matches the extension without regard to case, so
            // "a.VSIGX" is found.
            var hashfils = hdi.GetFiles("*", SearchOption.AllDirectories).Where(a => a.Extension.ToLowerInvariant() == ".vsigx");
            var hashfilss = new List<string>();

            foreach (var item in hashfils)
            {
                hashfilss.Add(item.FullName);
            }

            return hashfilss;
        }

        public long MaxAdDuration()
        {
            long max = 0;

            foreach (var item in Items)
            {
                // Durations are cut to whole seconds, so 12.9 s counts as 12, and an empty list
                // gives 0.
                max = Math.Max(max, (long)item.Duration.TotalSeconds);
            }

            return max;
        }

        public void Upload(VFPFingerPrint fingerprint)
        {
            // Only the bucket is written; the fingerprint is not added to Items.
            _mongoBucket.UploadFromBytes(fingerprint.ID.ToString(), fingerprint.Save());
        }

        private void DBRemoveByID(string id)
        {
            // The filename match is exact, so after lowercasing, only stored names written in
            // lowercase can match.
            id = id.ToLowerInvariant();

            var filter = Builders<GridFSFileInfo>.Filter.And(                
                 Builders<GridFSFileInfo>.Filter.Eq(x => x.Filename, id));

            var sort = Builders<GridFSFileInfo>.Sort.Descending(x => x.UploadDateTime);
            var options = new GridFSFindOptions { Sort = sort };

            using (var cursor = _mongoBucket.Find(filter, options))
            {
                // Only the first record, which is the newest upload with that name, is deleted
                // because of the break.
                foreach (var doc in cursor.ToList())
                {
                    _mongoBucket.Delete(doc.Id);
                    break;
                }
            }
        }

        public void RemoveAll()
        {
            var filter = Builders<GridFSFileInfo>.Filter.And(
                 Builders<GridFSFileInfo>.Filter.Gte(x => x.UploadDateTime, new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc)));

            var sort = Builders<GridFSFileInfo>.Sort.Descending(x => x.UploadDateTime);
            var options = new GridFSFindOptions { Sort = sort };

            using (var cursor = _mongoBucket.Find(filter, options))
            {
                foreach (var doc in cursor.ToList())
                {
                    // Items is left unchanged, so the in-memory list can still hold fingerprints
                    // that are no longer stored.
                    _mongoBucket.Delete(doc.Id);
                }
            }
        }

        public void RemoveByID(string id, bool fromDB = true)
        {
            foreach (var item in Items)
            {
                // IDs are compared without regard to case, and only the first match is removed.
                if (item.ID.ToString().ToUpperInvariant() == id.ToUpperInvariant())
                {
                    if (fromDB)
                    {
                        DBRemoveByID(id);
                    }

                    Items.Remove(item);
                    // The break matters because removing from a list while a foreach runs over it
                    // throws on the next step.
                    break;
                }
            }
        }

        public void RemoveByName(string name, bool fromDB = true)
        {
            foreach (var item in Items)
            {
                // The match is on the original file name, but the stored copy is found through the
                // item's ID.
                if (item.OriginalFilename.ToString().ToUpperInvariant() == name.ToUpperInvariant())
                {
                    if (fromDB)
                    {
                        DBRemoveByID(item.ID.ToString());
                    }

                    Items.Remove(item);
                    break;
                }
            }
        }
    }
}
