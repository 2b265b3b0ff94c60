/*
 * Bundles several files into one pack file and restores them again. Pack builds a file list,
 * either from a directory or from a given list, numbers the files 1..n with BuildFileID, and hands
 * both to PackFile. PackFile writes a file count, then one index entry per file, then all file
 * bytes back to back. UnPack calls LoadPack to read the count and index into instance fields. It
 * then calls UnPackOneFile for each entry to reread that file's bytes from the pack, and
 * OutputDataToFile to save them inside the output directory. The pack path, count and index live
 * in fields, so each LoadPack call replaces the state left by the previous one.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace Util
{
    public class FilePackTool
    {

        #region FIELD
        /// <summary>
        /// One index entry as it is stored in the pack; on disk it takes 22 + 2 × NameLength bytes
        /// (4 + 2 + 8 + 8 for the numbers plus two bytes per name char).
        /// </summary>
        struct FILE_INDEX
        {
            public Int32 FileID;
            public Int16 NameLength;
            /// <summary>
            /// Holds only the file's own name, without its directory, so unpacking restores flat
            /// file names.
            /// </summary>
            public Char[] FileName;
            /// <summary>
            /// Byte position counted from the start of the data section that follows the whole
            /// index, not from the start of the pack.
            /// </summary>
            public Int64 Offset;
            public Int64 Length;
        };
        // 文件包结构索引表
        /*
        FileCount ： Int32 格式 4 字节

        FileID ： Int32 格式
        NameLength ： Int16 格式
        FileName ： Char 格式 NameLength * 2 个字节
        Offset ： Int64 格式
        Length ： Int64 格式

        --》 4 + 4 + 2 + NameLength * 2 + 8 + 8
        --》 22 + NameLength * 2 个字节

        FileName ： Char 格式 NameLength * 2 个字节


        PackData = FileCount + UnPackFile[FileCount]
         */

        /// <summary>
        /// 文件索引
        /// </summary>
        FILE_INDEX[] m_FileIndx;

        /// <summary>
        /// 打包后的文件 文件名
        /// </summary>
        String m_PackFile;

        /// <summary>
        /// 文件数目
        /// </summary>
        Int32 m_FileCount;

        /// <summary>
        /// 解包的文件
        /// </summary>
        FILE_INDEX[] m_UnPackFileIndx;

        /// <summary>
        /// 所有文件名的长度 累加值
        /// </summary>
        Int32 m_AllFileNameLenth;

        #endregion FIELD

		#region PRIVATE METHOD
        /// <summary>
        /// 参数p_Length:传入文件的个数，即构造文件ID的个数
        /// 返回值   ：返回的是文件ID数组
        /// 对p_Length个文件进行编号
        /// </summary>
        /// <param name="p_Length"></param>
        /// <returns></returns>
        Int32[] BuildFileID(Int32 p_Length)
        {
            Int32[] fileArray;

            Int32 i = 0;

            fileArray = new Int32[p_Length];

            // IDs are 1-based and follow list order, e.g. p_Length 3 gives {1, 2, 3}; they are
            // stored as FileID, but UnPack fetches data by position, not by ID.
            for (i = 0; i < p_Length; i++)
            {
                fileArray[i] = i + 1;
            }

            return fileArray;
        }

        /// <summary>
        /// 所有文件打包成 压缩文件
        /// </summary>
        /// <param name="p_FilePath"></param>
        /// <param name="p_FileID"></param>
        /// <param name="p_PackFile"></param>
        /// <returns></returns>
        bool PackFile(List<String> p_FilePath, Int32[] p_FileID, String p_PackFile)
        {
            Boolean retVal = false;

            // Null, mismatched or empty inputs return false before the output file is opened.
            if (p_FilePath == null || p_FileID == null)
            {
                return false;
            }

            if (p_FilePath.Count != p_FileID.Length)
            {
                return false;
            }

            if (p_FileID.Length == 0)
            {
                return false;
            }


            Int32 fileCount;
            fileCount = p_FileID.Length;

            #region Read File

            FileStream sourceFileStream = null;
            BinaryReader br = null;

            #endregion Read File

            #region Write File

            FileStream outFileStream = null;
            BinaryWriter bw = null;

            #endregion Write File

            Int32 i;

            try
            {
                #region Write File
                // 写文件准备
                // 之后就可以写文件了
                outFileStream = new System.IO.FileStream(p_PackFile,
                System.IO.FileMode.OpenOrCreate,
                System.IO.FileAccess.Write, System.IO.FileShare.None);
                // UnicodeEncoding writes each name char as two bytes, which is the 2 × NameLength
                // size that LoadPack and UnPackOneFile rely on.
                bw = new System.IO.BinaryWriter(outFileStream, new System.Text.UnicodeEncoding());

                #endregion Write File

                #region 写入文件
                // 写入文件 准备
                // 开始 首先写入 文件个数
                bw.Seek(0, System.IO.SeekOrigin.Begin);
                // The count goes first, at byte 0, so LoadPack knows how many index entries to
                // read.
                bw.Write(fileCount);
                bw.Flush();

                // 之后 写入文件索引
                m_FileIndx = new FILE_INDEX[fileCount];
                FileInfo fi = null;
                for (i = 0; i < fileCount; i++)
                {
                    fi = null;
                    fi = new FileInfo(p_FilePath[i]);

                    m_FileIndx[i].FileID = p_FileID[i];
                    // The name length is cast to Int16, the width stored in the index.
                    m_FileIndx[i].NameLength = (Int16)fi.Name.Length;
                    m_FileIndx[i].FileName = new Char[m_FileIndx[i].NameLength];
                    m_FileIndx[i].FileName = fi.Name.ToCharArray();
                    // Offsets accumulate from the previous entry: with a 100-byte first file and a
                    // 50-byte second, the offsets are 0 and 100.
                    if (i == 0)
                    {
                        m_FileIndx[i].Offset = 0;
                    }
                    else
                    {
                        m_FileIndx[i].Offset = m_FileIndx[i - 1].Offset +
                            m_FileIndx[i - 1].Length;
                    }
                    m_FileIndx[i].Length = fi.Length;


                    // The fields are written in exactly the order LoadPack reads them back, and
                    // the pack format depends on that order.
                    bw.Write(p_FileID[i]);/// 写入 文件ID
                    bw.Write(m_FileIndx[i].NameLength);/// 写入 文件名长度
                    bw.Write(m_FileIndx[i].FileName);/// 写入 文件名
                    bw.Write(m_FileIndx[i].Offset);/// 写入 文件偏移量
                    bw.Write(m_FileIndx[i].Length);/// 写入 文件长度
                    bw.Flush();
                }
                fi = null;


                Byte[] fileData = null;

                // 最后 再把每个文件的数据写进去
                for (i = 0; i < fileCount; i++)
                {
                    // Data is appended in index order right after the last index entry, so each
                    // file lands at its stored Offset within the data section.
                    br = null;
                    sourceFileStream = null;

                    sourceFileStream = new System.IO.FileStream(p_FilePath[i]
                        , System.IO.FileMode.Open
                        , System.IO.FileAccess.Read
                        , System.IO.FileShare.None);
                    br = new System.IO.BinaryReader(sourceFileStream);

                    fi = null;
                    fi = new FileInfo(p_FilePath[i]);

                    // 读取 指定数目的文件
                    fileData = null;
                    // The whole source file is read into memory in one call, with its length cast
                    // to Int32.
                    fileData = br.ReadBytes((Int32)fi.Length);

                    bw.Write(fileData);
                    bw.Flush();

                    br.Close();
                    sourceFileStream.Close();
                }
                fi = null;
                #endregion 写入文件

                retVal = true;
            }
            catch (Exception err)
            {
                // Errors go back to the caller as exceptions rather than as false; the finally
                // block still closes every stream.
                throw err;
            }
            finally
            {
                #region Read File Clean
                // Closing the reader and source stream here covers an exception that left a source
                // file open partway through the loop.
                if (br != null)
                {
                    br.Close();
                    br = null;
                }

                if (sourceFileStream != null)
                {
                    sourceFileStream.Close();
                    sourceFileStream = null;
                }
                #endregion Read File Clean

                #region Write File Clean
                if (bw != null)
                {
                    bw.Close();
                    bw = null;
                }

                if (outFileStream != null)
                {
                    outFileStream.Close();
                    outFileStream = null;
                }
                #endregion Write File Clean
            }

            return retVal;
        }
        #endregion PRIVATE METHOD

		#region PUBLIC METHOD
        #region pack 
        /// <summary>
        /// 将文件打成一个包
        /// </summary>
        /// <param name="argPath">原文件的目录</param>
        /// <param name="argOutFileName">打包后的文件名</param>
        /// <returns></returns>
        public bool Pack(string argPath, string argOutFileName)
        {
            DirectoryInfo di = new DirectoryInfo(argPath);
            // A directory that does not exist returns false.
            if (!di.Exists) return false;

            List<string> fna = new List<string>();
            // Only the files directly in the directory are taken, not those in subdirectories;
            // each path is joined with a backslash.
            foreach (var fi in di.GetFiles())
            {
                fna.Add(argPath + "\\" + fi.Name);
            }

            // An empty directory returns false instead of producing a pack with no files.
            if (fna.Count <= 0) return false;

            Int32[] fileIDArray = BuildFileID(fna.Count);

            return PackFile(fna, fileIDArray, argOutFileName);
        }
        /// <summary>
        /// 将文件打成一个包
        /// </summary>
        /// <param name="argFileNameList"></param>
        /// <param name="argOutFileName"></param>
        /// <returns></returns>
        public bool Pack(List<string> argFileNameList, string argOutFileName)
        {
            // A null or empty list returns false without creating a pack.
            if (argFileNameList == null || argFileNameList.Count <= 0)
                return false;

            Int32[] fileIDArray = BuildFileID(argFileNameList.Count);

            return PackFile(argFileNameList, fileIDArray, argOutFileName);
        }
        #endregion pack 

        #region unpack 

        /// <summary>
        /// 加载压缩文件 到内存
        /// </summary>
        /// <param name="p_PackFile"></param>
        /// <returns></returns>
        bool LoadPack(String p_PackFile)
        {
            Boolean retVal = false;

            // 保存 打包文件的文件名
            m_PackFile = p_PackFile;

            // 打开 压缩文件
            FileStream fs = null;
            BinaryReader br = null;

            // 用于 文件定位
            Int64 fileIndxOffset = 0;
            // 用于 跳出 循环
            Int32 i = 0;
            try
            {
                #region 打开压缩文件
                // 打开 文件 准备
                fs = new FileStream(p_PackFile, FileMode.Open, FileAccess.Read, FileShare.None);
                // The reader uses the same UnicodeEncoding as the writer, so ReadChars consumes
                // two bytes per name char.
                br = new BinaryReader(fs, new System.Text.UnicodeEncoding());

                fileIndxOffset = 0;
                br.BaseStream.Seek(fileIndxOffset, SeekOrigin.Begin);
                // The count is read from byte 0, where PackFile put it.
                m_FileCount = br.ReadInt32();

                fileIndxOffset += sizeof(Int32);
                m_UnPackFileIndx = new FILE_INDEX[m_FileCount];
                m_AllFileNameLenth = 0;
                for (i = 0; i < m_FileCount; i++)
                {
                    // Entries are read one after another in the order PackFile wrote them; the
                    // stream position advances on its own, so no seek is needed between entries.
                    m_UnPackFileIndx[i].FileID = br.ReadInt32();
                    m_UnPackFileIndx[i].NameLength = br.ReadInt16();
                    m_UnPackFileIndx[i].FileName = br.ReadChars(m_UnPackFileIndx[i].NameLength);
                    m_UnPackFileIndx[i].Offset = br.ReadInt64();
                    m_UnPackFileIndx[i].Length = br.ReadInt64();

                    // This running total of name chars is what UnPackOneFile needs to find where
                    // the data section starts.
                    m_AllFileNameLenth += m_UnPackFileIndx[i].NameLength;
                }


                #endregion 打开压缩文件

                retVal = true;
            }
            catch (Exception)
            {
                // Any open or read error is swallowed and reported as false, and UnPack then
                // writes nothing.
                retVal = false;
            }
            finally
            {
                #region 关闭压缩文件 清理
                // 关闭 文件
                if (br != null)
                {
                    br.Close();
                    br = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                #endregion 关闭压缩文件 清理
            }
            return retVal;
        }
        /// <summary>
        /// 通过 文件ID 找文件索引
        /// 返回 为 0 --- (m_FileCount-1)
        /// </summary>
        /// <param name="p_FileID"></param>
        /// <returns></returns>
        Int32 GetFileIndex(Int32 p_FileID)
        {
            Int32 result = 0;

            // Linear scan over m_FileIndx, the index PackFile built; returns the position
            // 0..count-1 of the first entry with a matching ID, or -1 if none matches.
            for (result = 0; result < m_FileCount; result++)
            {
                if (m_FileIndx[result].FileID == p_FileID)
                {
                    return result;
                }
            }
            return -1;
        }

        Byte[] UnPackOneFile(Int32 p_FileIndex)
        {
            Byte[] retVal = null;

            // 打开 压缩文件
            FileStream fs = null;
            BinaryReader br = null;

            try
            {
                #region 打开压缩文件
                // 打开 文件 准备
                fs = new FileStream(m_PackFile, FileMode.Open, FileAccess.Read, FileShare.None);
                br = new BinaryReader(fs, new System.Text.UnicodeEncoding());

                retVal = new Byte[m_UnPackFileIndx[p_FileIndex].Length];

                // 计算 文件偏移
                Int64 fileOffset = m_UnPackFileIndx[p_FileIndex].Offset +
                    sizeof(Int32) +//压缩文件的值的大小
                    (22 * m_FileCount) +//每个压缩文件的其它属性的大小
                    (sizeof(Char) * m_AllFileNameLenth);//所有压缩文件名的长度


                // The absolute position is Offset + 4 + 22 × count + 2 × the total name chars. For
                // two files with 5- and 6-char names the index ends at 4 + 44 + 22 = 70, so an
                // entry with Offset 100 starts at byte 170.
                br.BaseStream.Seek(fileOffset, SeekOrigin.Begin);

                br.Read(retVal, 0, (Int32)m_UnPackFileIndx[p_FileIndex].Length);
                #endregion 打开压缩文件
            }
            catch (Exception)
            {
                // Any error yields null, which UnPack treats as an unreadable entry.
                retVal = null;
            }
            finally
            {
                #region 关闭压缩文件 清理
                // 关闭 文件
                if (br != null)
                {
                    br.Close();
                    br = null;
                }

                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
                #endregion 关闭压缩文件 清理
            }

            return retVal;
        }

        /// <summary>
        /// 输出到文件
        /// </summary>
        /// <param name="p_Data"></param>
        /// <param name="p_FileName"></param>
        /// <returns></returns>
        Boolean OutputDataToFile(Byte[] p_Data, String p_FileName)
        {
            Boolean retVal = false;

            // 保存文件
            FileStream saveFileStream = null;
            BinaryWriter bw = null;

            // FileMode.Create replaces any existing file of the same name.
            try
            {
                #region 保存文件准备
                // 保存文件 准备
                saveFileStream = new System.IO.FileStream(p_FileName,
                    System.IO.FileMode.Create,
                    System.IO.FileAccess.Write, System.IO.FileShare.None);
                bw = new System.IO.BinaryWriter(saveFileStream, new System.Text.UnicodeEncoding());
                #endregion 保存文件准备

                // Write(byte[]) writes the raw bytes, so the encoding given to the writer has no
                // effect on the output.
                bw.Write(p_Data);
                bw.Flush();

                retVal = true;
            }
            catch (Exception)
            {
                // Failures, including a null p_Data, return false rather than throwing.
                retVal = false;
            }
            finally
            {
                #region 保存文件清理
                if (bw != null)
                {
                    bw.Close();
                    bw = null;
                }

                if (saveFileStream != null)
                {
                    saveFileStream.Close();
                    saveFileStream = null;
                }
                #endregion 保存文件清理
            }

            return retVal;
        }

        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        /// <param name="p_BaseDir"></param>
        /// <param name="p_Path"></param>
        /// <returns></returns>
        private static Boolean IsInsideDirectory(String p_BaseDir, String p_Path)
        {
            try
            {
                // A null or empty base means the current directory; both paths are made absolute,
                // so ".." segments are resolved before they are compared.
                String baseFull = Path.GetFullPath(String.IsNullOrEmpty(p_BaseDir) ? "." : p_BaseDir);
                // The trailing separator keeps a sibling with the same prefix from matching: base
                // C:\out must not accept C:\outside\a.txt.
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFull += Path.DirectorySeparatorChar;
                }
                String full = Path.GetFullPath(p_Path);
                // The comparison ignores case.
                return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
            }
            catch (Exception)
            {
                // A path that cannot be resolved counts as outside.
                return false;
            }
        }
        /// <summary>
        /// 将文件包解成单个文件
        /// </summary>
        /// <param name="argPackFile"></param>
        /// <param name="argOutDirectory"></param>
        /// <returns></returns>
        public bool UnPack(string argPackFile, string argOutDirectory)
        {
            bool result = false;
            Boolean retVal = true;
            Byte[] data = null;
            String outputFileName = string.Empty;

            // 第一 加压缩文件 到内存
            retVal = LoadPack(argPackFile);//加压缩文件 到内存
            // If the pack cannot be loaded, nothing is written.
            if (false == retVal) return false;

            try
            {
                Int32 i = 0;
                #region 把数据 输出到文件
                for (i = 0; i < m_FileCount; i++)
                {
                    data = null;
                    data = UnPackOneFile(i);
                    if (data == null)
                    {
                        // A failed read of the first entry ends the loop with result still false;
                        // a later failed entry is skipped and the loop goes on.
                        if (i == 0)
                        {
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    // The name comes from the pack, so it may hold path parts or be rooted; the
                    // next check skips any entry whose combined path lands outside
                    // argOutDirectory.
                    outputFileName = System.IO.Path.Combine( argOutDirectory, new String(m_UnPackFileIndx[i].FileName) );
                    if (!IsInsideDirectory(argOutDirectory, outputFileName))
                    {
                        continue;
                    }
                    // A write failure returns false at once, leaving the files already written on
                    // disk.
                    if (!OutputDataToFile(data, outputFileName))
                    {
                        return false;
                    }

                    // result becomes true only when the last entry is reached and written; if the
                    // last entry is skipped, the call returns false even though other files were
                    // written.
                    if (i == (m_FileCount - 1))
                    {
                        result = true;
                    }
                }
                retVal = true;
                #endregion 把数据 输出到文件
            }
            catch (Exception)
            {
                retVal = false;
            }
            
            return result;
        }
        #endregion unpack
		#endregion
    }
}
