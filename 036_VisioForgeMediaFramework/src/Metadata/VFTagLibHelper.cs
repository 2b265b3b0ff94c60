namespace VisioForge.Tools.TagLib
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;

    using VisioForge.Types;

    /// <summary>
    /// Writes a capture's tags into the finished file through TagLib: each readable property of the
    /// tags that TagLib's tag has under the same name and type, and a cover picture.
    /// </summary>
    public static partial class VFTagLibHelper
    {
        /// <summary>
        /// Writes the tags (and the cover, when given) into the file; false when the file is
        /// missing or TagLib can't open or save it.
        /// </summary>
        public static bool WriteTags(VFFileTags tags, string filename, Image cover)
        {
            if (tags == null || string.IsNullOrEmpty(filename) || !File.Exists(filename))
            {
                return false;
            }

            try
            {
                using (var file = global::TagLib.File.Create(filename))
                {
                    var tag = file.Tag;
                    foreach (var source in tags.GetType().GetProperties())
                    {
                        var target = tag.GetType().GetProperty(source.Name);
                        if (source.CanRead && target != null && target.CanWrite && target.PropertyType.IsAssignableFrom(source.PropertyType))
                        {
                            target.SetValue(tag, source.GetValue(tags, null), null);
                        }
                    }

                    if (cover != null)
                    {
                        using (var stream = new MemoryStream())
                        {
                            cover.Save(stream, ImageFormat.Jpeg);
                            tag.Pictures = new global::TagLib.IPicture[] { new global::TagLib.Picture(new global::TagLib.ByteVector(stream.ToArray())) { Type = global::TagLib.PictureType.FrontCover, MimeType = "image/jpeg" } };
                        }
                    }

                    file.Save();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
