/*
 * Wraps SharpZipLib to pack a folder into a zip and to unpack archives three ways: the whole
 * archive through FastZip, only the first entry into one named file, or entry by entry with
 * folders rebuilt under a target path. Each public method catches any exception, writes its
 * message to the console and returns false, so callers learn of failure only from the bool. UnZip
 * checks target paths with IsUnderFolder and skips entries that resolve outside the extraction
 * folder.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace Util {
    public class ZipCompress {

        public bool ZipFile( string srcFilePath, string zipFileName ) {
            try {
                FastZip fastZip = new FastZip();
                // The true argument makes the zip include subfolders of srcFilePath. A null file
                // filter means no name filter is applied.
                fastZip.CreateZip( zipFileName, srcFilePath, true, null );
            } catch( Exception ex ) {
                Console.WriteLine( ex.Message );
                return false;
            }
            return true;
        }

        public bool UnZipFile( string zipFilePath, string unZipFile ) {
            try {
                using( ZipInputStream zipStream= new ZipInputStream( File.OpenRead( zipFilePath ) ) ) {
                    ZipEntry theEntry;
                    // An if, not a loop: only the first entry is extracted, and it is written to
                    // unZipFile whatever its own name is.
                    if( ( theEntry = zipStream.GetNextEntry() ) != null ) {
                        string fileName = Path.GetFileName( theEntry.Name );
                        // If the first entry is a folder, its file name is empty; nothing is
                        // written and the method still returns true.
                        if( fileName != String.Empty ) {
                            using( FileStream streamWriter = File.Create( unZipFile ) ) {
                                int size = 2048;
                                byte[] data = new byte[2048];
                                while( true ) {
                                    // ZipInputStream.Read returns bytes of the current entry only
                                    // and returns 0 at the entry's end, which ends the copy.
                                    size = zipStream.Read( data, 0, data.Length );
                                    if( size > 0 ) {
                                        streamWriter.Write( data, 0, size );

                                    } else {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch( Exception ex ) {
                Console.WriteLine( ex.Message );
                return false;
            }
            return true;
        }

        public bool UnZipFiles( string zipFileName, string unZipPath ) {
            try {
                FastZip fastZip = new FastZip();
                // Overwrite.Always replaces existing files without asking. The nulls leave out the
                // confirm callback and the file and folder filters, and the final false turns off
                // restoring entry dates.
                fastZip.ExtractZip( zipFileName, unZipPath, FastZip.Overwrite.Always, null, null, null, false );
            } catch( Exception ex ) {
                Console.WriteLine( ex.Message );
                return false;
            }
            return true;
        }

        public bool UnZip( string zipFilePath, string unZipPath ) {
            try {
                using( ZipInputStream zipStream = new ZipInputStream( File.OpenRead( zipFilePath ) ) ) {
                    ZipEntry theEntry;
                    // tmpFileName is the folder the next file goes into. It carries over from one
                    // entry to the next unless a branch below resets it.
                    string tmpFileName = unZipPath;
                    string tmpPath = "";
                    while( ( theEntry = zipStream.GetNextEntry() ) != null ) {
                        tmpPath = Path.GetDirectoryName( theEntry.Name );
                        // tmpPath keeps the folder part only up to and including its first
                        // backslash; for example, a folder part a\b becomes a\.
                        if( tmpPath.IndexOf( "\\" ) >= 0 ) {
                            tmpPath = tmpPath.Substring( 0, tmpPath.IndexOf( "\\" ) + 1 );
                        }

                        string dirPath = Path.GetDirectoryName( theEntry.Name );
                        string fileName = Path.GetFileName( theEntry.Name );
                        // An entry whose folder part resolves outside unZipPath, for example
                        // through .. segments, is skipped before any folder is made.
                        if( dirPath != "" && !IsUnderFolder( unZipPath, unZipPath + "\\" + dirPath ) ) {
                            continue;
                        }
                        // A folder-only entry has an empty file name; it creates its folder if
                        // needed and moves tmpFileName there.
                        if( dirPath != "" && fileName == "" ) {
                            if( !Directory.Exists( unZipPath + "\\" + dirPath ) ) {
                                tmpFileName = unZipPath + "\\" + dirPath;
                                Directory.CreateDirectory( tmpFileName );
                            }
                        } else if( dirPath == "" && fileName != "" ) {
                            tmpFileName = unZipPath;
                        } else if( dirPath != "" && fileName != "" ) {
                            // A file in a nested folder switches tmpFileName to that folder. A
                            // file in a single-level folder keeps the earlier tmpFileName, which
                            // the tmpPath test below may then replace.
                            if( dirPath.IndexOf( "\\" ) > 0 ) {
                                tmpFileName = unZipPath + "\\" + dirPath;
                            }
                        }

                        // This equality holds only when the folder part has no backslash. Folder x
                        // gives unZipPath\x. A top-level file has both values empty, giving
                        // unZipPath with a trailing backslash.
                        if( dirPath == tmpPath ) {
                            tmpFileName = unZipPath + "\\" + tmpPath;
                        }
                        if( fileName != String.Empty ) {
                            string outFilePath = tmpFileName + "\\" + fileName;
                            // A second containment check on the final file path, needed because
                            // tmpFileName may carry over from an earlier entry.
                            if( !IsUnderFolder( unZipPath, outFilePath ) ) {
                                continue;
                            }
                            // A zipper that writes no folder entries (FastZip) leaves the folder to be made here.
                            Directory.CreateDirectory( tmpFileName );
                            // File.Create replaces any file already at this path.
                            FileStream streamWriter = File.Create( outFilePath );
                            int size = 2048;
                            byte[] data = new byte[2048];
                            while( true ) {
                                size = zipStream.Read( data, 0, data.Length );
                                if( size > 0 ) {
                                    streamWriter.Write( data, 0, size );
                                } else {
                                    break;
                                }
                            }
                            streamWriter.Close();
                        }
                    }
                    zipStream.Close();
                }
            } catch( Exception ex ) {
                Console.WriteLine( ex.Message );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both paths pass through Path.GetFullPath, which resolves . and .. segments, and the
        /// target must start with the base plus a backslash, ignoring case. For example, base
        /// C:\out and target C:\out\..\x.txt resolve to C:\out\ and C:\x.txt, so the target is
        /// rejected. The trailing backslash also stops a sibling folder such as C:\outer from
        /// passing, and it means the base folder itself does not match.
        /// </summary>
        private static bool IsUnderFolder( string basePath, string targetPath ) {
            string root = Path.GetFullPath( basePath + "\\" );
            string full = Path.GetFullPath( targetPath );
            return full.StartsWith( root, StringComparison.OrdinalIgnoreCase );
        }
    }
}
