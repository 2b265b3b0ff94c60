/*
 * Checks license-style key strings, then drives an OIDPublishImageGenerator to print position or
 * element codes over a PDF's pages and moves each produced file into a named subfolder. Each
 * public Generate method runs a key check that parses the key into the g-prefixed fields, and its
 * _KeyPassed partner reads those fields, so the check must succeed on the same instance first. A
 * typical run opens a cycle with BeginBuildPublishImage, registers pages via SetStartPosition and
 * AddObjectInfo, calls BuildPublishImage per requested output and closes with
 * EndBuildPublishImage. It then repeats the cycle for the output without vector images. Results
 * start with 0 for success or 1 before an error message.
 */
using System;
using iTextSharp.text.pdf;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using OIDModule.Generator;

namespace ElleZo
{
    /// <summary>
    /// Keeps every key-derived value and all per-run bookkeeping in instance fields rather than
    /// passing them between methods. Each key check and each generation therefore overwrites what
    /// the previous call left, and two runs sharing one instance at the same time would mix their
    /// values.
    /// </summary>
    public class PeldetorClass
    {
        /// <summary>
        /// Set to false when any key check starts and to true only when that check reaches its
        /// success path; the type 99 shortcut of PeldetorKeyCheck_OID4 returns before it is set.
        /// </summary>
        private bool gbKeyValidate;
        /// <summary>
        /// Raw first comma field of a non-OID4 key, pasted unchanged into the names built by
        /// RenamePeldetorPDF. Only the two PeldetorKeyCheck overloads assign it, so after an OID4
        /// check it still holds whatever an earlier check stored, or null, which string
        /// concatenation renders as nothing.
        /// </summary>
        private string gsSize;
        /// <summary>
        /// Text of the key's B field: two characters in non-OID4 keys, four in OID4 keys. It is
        /// parsed into gBID and, in the checks that set it, multiplied by 256 into gTotalPageID.
        /// </summary>
        private string gsBID;
        /// <summary>
        /// Lower bound for StartPageID, kept as text because each generation parses it again and
        /// also pastes it into the range error message exactly as the key wrote it.
        /// </summary>
        private string gsPID1;
        /// <summary>
        /// Upper bound for page IDs: a run is refused when StartPageID plus the PDF page count
        /// minus one exceeds it, so with a bound of 200 and a start of 195 at most 6 pages fit.
        /// </summary>
        private string gsPID2;
        /// <summary>
        /// Expiration field with its leading character removed; the date test itself runs on the
        /// untrimmed field inside CheckExpirationValidate.
        /// </summary>
        private string gsExpiration;
        /// <summary>
        /// One-character S field of an OID4 key. The text form goes into OID4 file names unchanged,
        /// so leading zeros survive there, while the parsed gSID drives the code layout.
        /// </summary>
        private string gsSID;
        /// <summary>
        /// Three-character O field of an OID4 key, used as text in file names and parsed into gOID
        /// for the code words.
        /// </summary>
        private string gsOID;
        /// <summary>
        /// Chooses the bit layout of each page's code words: values 0, 1 and 2 share one layout and
        /// 3 uses another. Any other value matches no case, so the B and P parts stay zero and only
        /// the S and O parts are encoded.
        /// </summary>
        private int gSID;
        /// <summary>
        /// Split into gOID % 16, placed at bit 18 of the low word, and gOID / 16, placed at bit 18
        /// of the high word; OID 20 gives 4 and 1.
        /// </summary>
        private int gOID;
        /// <summary>
        /// Split between the two code words by 32 in layouts 0 to 2 and by 4 in layout 3; BID 40
        /// gives 8 and 1 under the first split, 0 and 10 under the second.
        /// </summary>
        private int gBID;
        /// <summary>
        /// Parsed page ID bounds; the generators parse gsPID1 and gsPID2 again rather than reading
        /// these integers.
        /// </summary>
        private int gPID1;
        private int gPID2;
        /// <summary>
        /// Element-key fields SA to SD, set only by ElementKeyCheck_OID4. The element generator
        /// pastes them into file names through ToString, so a field written 007 in the key appears
        /// as 7.
        /// </summary>
        private int gSAID;
        private int gSBID;
        private int gSCID;
        private int gSDID;
        /// <summary>
        /// Inclusive range of element indexes allowed by the element key; the element generators
        /// refuse a starting index outside it and check the row count against the upper end.
        /// </summary>
        private int gINID1;
        private int gINID2;
        /// <summary>
        /// Set to BID * 256 by the two PeldetorKeyCheck overloads and the single-argument
        /// PeldetorKeyCheck_OID4, then overwritten with StartPageID when a position generation
        /// starts. The element generator copies it into gCurrentPageID without resetting it first.
        /// </summary>
        private int gTotalPageID;
        /// <summary>
        /// Page ID encoded into the code words of the page being registered; it starts at
        /// StartPageID and rises by one per page, so page index 3 of a run starting at 10 is
        /// encoded as 13.
        /// </summary>
        private int gCurrentPageID;
        /// <summary>
        /// Page count of the most recent PDF. The looping rename methods walk exactly this many
        /// pages, and the element generator loops over it instead of asking the generator for
        /// pages.
        /// </summary>
        private int gPageNum;
        /// <summary>
        /// Reset to 0 at the start of a run and incremented once after each build cycle closes.
        /// </summary>
        private int gCurPageIndex;
        /// <summary>
        /// Per-page path of the background-with-vector-images output, filled during the page loop
        /// and read back by the rename methods. Each of these four arrays has 256 slots indexed by
        /// page number.
        /// </summary>
        private string[] gTPDFName = new string[256];
        /// <summary>
        /// Per-page path of the vector-images output, written in the same page loop as gTPDFName.
        /// </summary>
        private string[] gTPDFVIName = new string[256];
        /// <summary>
        /// Per-page path of the background-without-vector-images output, filled only by the second
        /// build cycle.
        /// </summary>
        private string[] gTPDFWOVIName = new string[256];
        /// <summary>
        /// Per-page path of the background-with-images output; the big-area generator stores a .tif
        /// path here instead of a .pdf path.
        /// </summary>
        private string[] gTPDFBGIName = new string[256];
        /// <summary>
        /// Single point-type digit used by the non-OID4 rename methods; the generators store 2, 3
        /// or 4 here according to PointType.
        /// </summary>
        private string gPointType = "";
        /// <summary>
        /// Point-type digit per output kind: index 0 background with vector images, 1 vector
        /// images, 2 background without vector images, 3 background with images. Only the
        /// array-taking generators fill it, and an input other than 0, 1 or 2 leaves the earlier
        /// entry in place.
        /// </summary>
        private string[] gsPointType = new string[4];
        /// <summary>
        /// DPI tag per output kind, D600 for input 0 and D1200 for input 1, appended inside the
        /// brackets of OID4 and element file names.
        /// </summary>
        private string[] gsPointDPI = new string[4];
        /// <summary>
        /// DPI handed to every BeginBuildPublishImage call, each of which also passes down-sampling
        /// on; the page-size checks divide pixel counts by the same 300.
        /// </summary>
        private int Default_DPI = 300;
        /// <summary>
        /// The one generator every run uses. PeldetorInitialize and PeldetorUninitialize forward to
        /// its Initialize and Uninitialize, and each run opens and closes its own build cycles on
        /// it.
        /// </summary>
        private OIDPublishImageGenerator oidPIGenerator = new OIDPublishImageGenerator();

        /// <summary>
        /// Does nothing, so the key fields stay null until a key check runs; a position generation
        /// started before that throws when Int32.Parse receives the null gsPID1.
        /// </summary>
        public PeldetorClass()
        {
        }

        /// <summary>
        /// Checks a non-OID4 key of the form payload;check, where payload holds at least four comma
        /// fields: size, B field, P field and expiration. Returns 0 on success or 1 followed by a
        /// message. On success it leaves gsSize, gsBID, gsPID1, gsPID2, gsExpiration and
        /// gTotalPageID set for later calls.
        /// </summary>
        public string PeldetorKeyCheck(string sKey)
        {
            string ErrString = "";
            // Cleared first so that every early return below leaves the key marked as not
            // validated.
            gbKeyValidate = false;

            char sep = ';';
            // Splits at ';'. A key without one has a single element, so reading strArray[1] throws
            // IndexOutOfRangeException; anything after a second ';' is ignored.
            string[] strArray = sKey.Split(sep);
            // Recomputes the checksum from the payload text alone; the key is accepted only when
            // the part after ';' matches it exactly, character for character and in case.
            string DecodeString = DecodeLicense_PeldetorKey(strArray[0]);

            if (DecodeString == strArray[1])
            {
                sep = ',';
                // The payload is split again at commas. Characters inside each field are then
                // picked by fixed position, so every field must be at least as long as the
                // Substring calls below need, or an ArgumentOutOfRangeException follows.
                string[] valueArray = strArray[0].Split(sep);
                // Fewer than four fields is reported as an old key format. This message starts
                // with 1 and a space, which still reads as an error because callers test only the
                // first character.
                if (valueArray.Length < 4)
                {
                    ErrString = "1 It might be Old key file format, please use new key file !";
                    return ErrString;
                }
                // Looks at the four characters after the fourth field's leading character, which
                // CheckExpirationValidate parses as the year. A year written as 0000 skips the
                // date test altogether, so such a key has no expiry.
                if (valueArray[3].Substring(1, 4) != "0000")
                {
                    if (!CheckExpirationValidate(valueArray[3]))
                    {
                        ErrString = "1Key is expired !";
                        return ErrString;
                    }
                }

                // Keys whose second field begins with O are turned away by this overload in every
                // case; the overload taking a type rejects them only when type is 0.
                if (valueArray[1].Substring(0, 1) == "O")
                {
                    ErrString = "1Element Key has not supported yet !";
                    return ErrString;
                }

                // Fields are read by position after a one-character lead. B is characters 1 to 2
                // of the second field, and PID1 and PID2 are characters 1 to 3 and 5 to 7 of the
                // third, so a third field holding a lead, 001, one separator and 200 allows page
                // IDs 1 to 200.
                gsSize = valueArray[0];
                gsBID = valueArray[1].Substring(1, 2);
                gsPID1 = valueArray[2].Substring(1, 3);
                gsPID2 = valueArray[2].Substring(5, 3);
                // Keeps the expiration text minus its lead character.
                gsExpiration = valueArray[3].Substring(1, valueArray[3].Length - 1);

                // Derives the page ID span from BID: BID 12 gives 3072. Int32.Parse throws
                // FormatException if the two B characters are not digits.
                gTotalPageID = Int32.Parse(gsBID) * 256;             
            }
            else
            {
                // Any checksum mismatch lands here before any field is parsed, so the g-fields
                // keep their earlier values.
                ErrString = "1Key is not correct, it should be modified !";
                return ErrString;
            }
            // Only reached when every test above passed; callers look for the leading 0.
            gbKeyValidate = true;
            ErrString = "0";
            return ErrString;
        }

        /// <summary>
        /// Checks an element key. It uses the same payload;check form and checksum as the other
        /// checks but needs at least five comma fields. On success it sets gSAID, gSBID, gSCID,
        /// gSDID and the index range gINID1 to gINID2. It leaves every position field untouched, so
        /// a position key and an element key can be checked one after the other on one instance.
        /// </summary>
        public string ElementKeyCheck_OID4(string sKey)
        {
            string ErrString = "";
            gbKeyValidate = false;
            char sep = ';';
            string[] strArray = sKey.Split(sep);
            string DecodeString = DecodeLicense_PeldetorKey(strArray[0]);

            if (DecodeString == strArray[1])
            {
                sep = ',';
                string[] valueArray = strArray[0].Split(sep);
                // At least five fields are required; older four-field keys end here with the
                // old-format message.
                if (valueArray.Length < 5)
                {
                    ErrString = "1 It might be old key file format, please use OID4 key file !";
                    return ErrString;
                }
                // The fifth field does double duty: its characters 1 to 4 feed the expiry test,
                // and its characters 1 to 5 and 7 to 11 give the index range.
                if (valueArray[4].Substring(1, 4) != "0000")
                {
                    if (!CheckExpirationValidate(valueArray[4]))
                    {
                        ErrString = "1Key is expired !";
                        return ErrString;
                    }
                }

                string sSAID, sSBID, sSCID, sSDID, sIND1, sIND2;
                // The four S fields skip a two-character lead; SA takes two digits, and SB, SC and
                // SD take three each.
                sSAID = valueArray[0].Substring(2, 2);
                sSBID = valueArray[1].Substring(2, 3);
                sSCID = valueArray[2].Substring(2, 3);
                sSDID = valueArray[3].Substring(2, 3);
                // Index range bounds are five characters each, at positions 1 to 5 and 7 to 11, so
                // a lead followed by 00100, a separator and 00500 gives 100 to 500.
                sIND1 = valueArray[4].Substring(1, 5);
                sIND2 = valueArray[4].Substring(7, 5);

                // A non-numeric field throws FormatException after the fields before it have
                // already been assigned, so a failed parse can leave a mix of new and old values.
                gSAID = Int32.Parse(sSAID);
                gSBID = Int32.Parse(sSBID);
                gSCID = Int32.Parse(sSCID);
                gSDID = Int32.Parse(sSDID);
                gINID1 = Int32.Parse(sIND1);
                gINID2 = Int32.Parse(sIND2);
            }
            else
            {
                ErrString = "1Key is not correct, it should be modified !";
                return ErrString;
            }
            gbKeyValidate = true;
            ErrString = "0";
            return ErrString;
        }
        /// <summary>
        /// Checks an OID4 position key: payload;check with at least five comma fields S, O, B, P
        /// and expiration. On success it sets the text and integer forms of SID, OID, BID and both
        /// page bounds, plus gTotalPageID, which every position generator then reads.
        /// </summary>
        public string PeldetorKeyCheck_OID4(string sKey)
        {
            string ErrString = "";
            gbKeyValidate = false;
            char sep = ';';
            string[] strArray = sKey.Split(sep);
            string DecodeString = DecodeLicense_PeldetorKey(strArray[0]);

            if (DecodeString == strArray[1])
            {
                sep = ',';
                string[] valueArray = strArray[0].Split(sep);
                // Five fields are needed; a four-field key gets the old-format message.
                if (valueArray.Length < 5)
                {
                    ErrString = "1 It might be old key file format, please use OID4 key file !";
                    return ErrString;
                }
                // Same expiry rule as the other checks, here on the fifth field: a 0000 year skips
                // the date test.
                if (valueArray[4].Substring(1, 4) != "0000")
                {
                    if (!CheckExpirationValidate(valueArray[4]))
                    {
                        ErrString = "1Key is expired !";
                        return ErrString;
                    }
                }

                // Each field skips a one-character lead: S is one character, O three, B four, and
                // the P field holds two three-character bounds at 1 to 3 and 5 to 7. Fields
                // reading 2, 020, 0040 and 001 to 200 give SID 2, OID 20, BID 40 and page IDs 1 to
                // 200.
                gsSID = valueArray[0].Substring(1, 1);
                gsOID = valueArray[1].Substring(1, 3);
                gsBID = valueArray[2].Substring(1, 4);
                gsPID1 = valueArray[3].Substring(1, 3);
                gsPID2 = valueArray[3].Substring(5, 3);
               
                // The text forms are kept for file names, so 020 stays 020 there while gOID
                // becomes 20.
                gSID = Int32.Parse(gsSID);
                gOID = Int32.Parse(gsOID);
                gBID = Int32.Parse(gsBID);
                gPID1 = Int32.Parse(gsPID1);
                gPID2 = Int32.Parse(gsPID2);
                
                gsExpiration = valueArray[4].Substring(1, valueArray[4].Length - 1);

                // BID 40 gives 10240; the position generators overwrite this with StartPageID
                // before use.
                gTotalPageID = Int32.Parse(gsBID) * 256;
            }
            else
            {
                ErrString = "1Key is not correct, it should be modified !";
                return ErrString;
            }
            gbKeyValidate = true;
            ErrString = "0";
            return ErrString;
        }

        /// <summary>
        /// Same checks and fields as the single-argument PeldetorKeyCheck, except that a second
        /// field beginning with O is rejected only when type is 0. Other type values let such keys
        /// through and parse them like the rest.
        /// </summary>
        public string PeldetorKeyCheck(string sKey, int type)
        {
            string ErrString = "";
            gbKeyValidate = false;

            char sep = ';';
            string[] strArray = sKey.Split(sep);
            string DecodeString = DecodeLicense_PeldetorKey(strArray[0]);

            if (DecodeString == strArray[1])
            {
                sep = ',';
                string[] valueArray = strArray[0].Split(sep);
                // Four fields are required; the message wording differs from the other overload
                // but still begins with 1.
                if (valueArray.Length < 4)
                {
                    ErrString = "1Old key file format, please use new key file !";
                    return ErrString;
                }
                if (valueArray[3].Substring(1, 4) != "0000")
                {
                    if (!CheckExpirationValidate(valueArray[3]))
                    {
                        ErrString = "1Key is expired !";
                        return ErrString;
                    }
                }
                // The element-key rejection is conditional here, so callers choose with type
                // whether O-led keys are acceptable.
                if (valueArray[1].Substring(0, 1) == "O" && type == 0)
                {
                    ErrString = "1Element Key has not supported yet !";
                    return ErrString;
                }

                // Same positional parse as the single-argument overload; for an O-led key accepted
                // through type, the two characters after the O become gsBID.
                gsSize = valueArray[0];
                gsBID = valueArray[1].Substring(1, 2);
                gsPID1 = valueArray[2].Substring(1, 3);
                gsPID2 = valueArray[2].Substring(5, 3);
                gsExpiration = valueArray[3].Substring(1, valueArray[3].Length - 1);

                // Int32.Parse on the B characters throws FormatException when they are not digits.
                gTotalPageID = Int32.Parse(gsBID) * 256;
            }
            else
            {
                ErrString = "1Key is not correct, it should be modified !";
                return ErrString;
            }
            gbKeyValidate = true;
            ErrString = "0";
            return ErrString;
        }

        /// <summary>
        /// OID4 check with a type switch. Type 0 rejects O-led second fields, and type 99 stops
        /// after checksum and expiry without parsing any IDs. Any other value behaves like the
        /// single-argument PeldetorKeyCheck_OID4 except that gTotalPageID is not set.
        /// </summary>
        public string PeldetorKeyCheck_OID4(string sKey, int type)
        {
            string ErrString = "";
            gbKeyValidate = false;
            char sep = ';';
            string[] strArray = sKey.Split(sep);
            string DecodeString = DecodeLicense_PeldetorKey(strArray[0]);

            if (DecodeString == strArray[1])
            {
                sep = ',';
                string[] valueArray = strArray[0].Split(sep);
                // Fewer than five fields fail before the expiry test.
                if (valueArray.Length < 5)
                {
                    ErrString = "1Old key file format, please use new key file !";
                    return ErrString;
                }
                if (valueArray[4].Substring(1, 4) != "0000")
                {
                    if (!CheckExpirationValidate(valueArray[4]))
                    {
                        ErrString = "1Key is expired !";
                        return ErrString;
                    }
                }
                // Rejection of O-led keys applies only when type is 0.
                if (valueArray[1].Substring(0, 1) == "O" && type == 0)
                {
                    ErrString = "1Element Key has not supported yet !";
                    return ErrString;
                }


                // Returns 0 before gbKeyValidate is set and before any ID is parsed, so the ID
                // fields keep what an earlier check left behind.
                if (type == 99) //not to check sid oid bid pid
                {
                    ErrString = "0";
                    return ErrString;
                }

                // From here on the parse matches the single-argument OID4 check field for field.
                gsSID = valueArray[0].Substring(1, 1);
                gsOID = valueArray[1].Substring(1, 3);
                gsBID = valueArray[2].Substring(1, 4);
                gsPID1 = valueArray[3].Substring(1, 3);
                gsPID2 = valueArray[3].Substring(5, 3);

                gSID = Int32.Parse(gsSID);
                gOID = Int32.Parse(gsOID);
                gBID = Int32.Parse(gsBID);
                gPID1 = Int32.Parse(gsPID1);
                gPID2 = Int32.Parse(gsPID2);

                // Unlike the single-argument OID4 check, this overload leaves gTotalPageID as it
                // was.
                gsExpiration = valueArray[4].Substring(1, valueArray[4].Length - 1);
                                
            }
            else
            {
                ErrString = "1Key is not correct, it should be modified !";
                return ErrString;
            }
            gbKeyValidate = true;
            ErrString = "0";
            return ErrString;
        }

        /// <summary>
        /// Returns true while today is on or before the date in dstr and false once it has passed.
        /// dstr is a lead character followed by year/month/day with '/' separators; missing parts
        /// throw IndexOutOfRangeException and non-digits throw FormatException.
        /// </summary>
        private bool CheckExpirationValidate(string dstr)
        {
            string subdstr;
            // Drops the lead character, the same one the callers skip when testing for 0000.
            subdstr = dstr.Substring(1, dstr.Length - 1);

            char sep = '/';
            string[] strArray = subdstr.Split(sep);
            int dyear, dmonth, dday;
            // Month and day need no leading zeros since each part is parsed as an integer; a field
            // that reads 2030/6/15 after its lead gives 2030, 6 and 15.
            dyear = Int32.Parse(strArray[0]);
            dmonth = Int32.Parse(strArray[1]);
            dday = Int32.Parse(strArray[2]);
            // Compares against the local calendar date, so the time of day plays no part.
            DateTime Today = System.DateTime.Today;
            int tyear, tmonth, tday;
            tyear = Today.Year;
            tmonth = Today.Month;
            tday = Today.Day;
            // Compares year, then month, then day. Only a later year, an equal year with a later
            // month, or an equal year and month with a later day counts as expired. Against
            // 2030/6/15, a today of 2030/6/16 returns false and 2030/6/15 returns true.
            if (tyear > dyear)
                return false;
            else if (tyear == dyear)
            {
                if (tmonth > dmonth)
                    return false;
                else if (tmonth == dmonth)
                {
                    if (tday > dday)
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Shows a message box for three named failure states of BeginBuildPublishImage;
        /// eBBState_OK and any other value pass silently. It never aborts a run: callers compare
        /// the state with eBBState_OK themselves and skip the cycle when it differs.
        /// </summary>
        private void CheckOidBuildState(OIDBeginBuildState eBeginBuildState)
        {
            switch (eBeginBuildState)
            {
                case OIDBeginBuildState.eBBState_ImageFileNotExist:
                    MessageBox.Show("eBBState_ImageFileNotExist");
                    break;
                case OIDBeginBuildState.eBBState_FailToOpenImageFile:
                    MessageBox.Show("eBBState_FailToOpenImageFile");
                    break;
                case OIDBeginBuildState.eBBState_Unknown:
                    MessageBox.Show("eBBState_Unknown");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Returns what the generator's Initialize returns, unchanged.
        /// </summary>
        public bool PeldetorInitialize()
        {            
            bool bInitialize = oidPIGenerator.Initialize();
            return bInitialize;
        }
        /// <summary>
        /// Forwards to the generator's Uninitialize.
        /// </summary>
        public void PeldetorUninitialize()
        {
            oidPIGenerator.Uninitialize();
        }

        /// <summary>
        /// Runs PeldetorKeyCheck_OID4 on KeyStr and, if that passes, the generation that follows;
        /// the result of the first step that fails is returned as it is.
        /// </summary>
        public string GeneratePeldetorCode(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage)
        {
            string ErrString = "";

            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            // Only the leading character matters: 1 means the key check failed, and its message is
            // passed back.
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            // Reaching here means the OID4 fields and page bounds are set on this instance.
            return GeneratePeldetorCode_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCode_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage)
        {
            // Expects a successful OID4 key check on this instance, because it reads gsPID1,
            // gsPID2, gSID, gOID and gBID. It produces up to three outputs: background with vector
            // images, vector images only and background without vector images. It renames them
            // with RenamePeldetorPDF and returns 0 plus a completion message even when a build
            // cycle could not start.
            string ErrString = "";

            // Only the empty string is refused here; any other value goes on to the page range and
            // page count checks.
            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            // StartPageID must lie inside the key's inclusive page range. With bounds 001 and 200
            // a start of 0 or 201 is refused, and the message quotes the bounds as written in the
            // key.
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            // Opens the PDF with iTextSharp to count pages; the count is kept in gPageNum for the
            // rename step.
            gPageNum = GetPDFPageNumber(PDFFileName);
            // Every page needs its own page ID. With an upper bound of 200 and a start of 195, a
            // 6-page PDF ends at 200 and passes, while a 7-page PDF would end at 201 and is
            // refused.
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            // Replaces the BID-based value left by the key check with the first page ID to encode.
            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            // gCurrentPageID advances once per registered page; gCurPageIndex restarts at 0 for
            // this run.
            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            // Derives the output names by cutting the last four characters, which assumes a
            // four-character extension such as .pdf: book.pdf gives book_.pdf, book_VI_.pdf and
            // book_WOVI_.pdf in the same folder.
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // Opens the first build cycle on the source PDF; the generator's integer result is
            // cast to OIDBeginBuildState.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            // A failed begin only shows a message box; the if below is what actually skips the
            // cycle.
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                // The first cycle registers pages only when at least one output that carries page
                // areas is requested.
                if (bGenerateBGWithVImage || bGenerateVImage)
                {
                    // Splits S and O into low and high parts, one per code word: SID 3 gives 1 and
                    // 1, and OID 20 gives 4 and 1. The current page ID is split by 16, so page ID
                    // 35 gives 3 for the low word and 2 for the high word.
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    // Layouts 0 to 2 split BID by 32 and shift B by 13 and P by 9; layout 3 splits
                    // BID by 4 and shifts B by 16 and P by 12. In the low word each part then has
                    // its own bits. For layouts 0 to 2 these are P at 9 to 12, B at 13 to 17, O at
                    // 18 to 21 and S at 22; for layout 3, P is at 12 to 15 and B at 16 to 17.
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    // Example for SID 1, OID 20, BID 40 and page ID 35: low word 4194304 + 1048576
                    // + 65536 + 1536 = 5309952.
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    // Same example, high word: 0 + 262144 + 8192 + 1024 = 271360, from SID 1 / 2,
                    // OID 20 / 16, BID 40 / 32 and page ID 35 / 16 at the same shifts.
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Registers pages one at a time, passing the page index and the two code
                    // words. The loop stops only when SetStartPosition returns false, and every
                    // pass advances to the next page and its page ID.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        // Five-slot corner arrays, of which AddObjectInfo is told to use four.
                        uint[] pX = new uint[5];
                        uint[] pY = new uint[5];

                        int npx = 0; int npy = 0;
                        // Each page's size comes from a PNG beside the PDF named after the page
                        // index, such as book_page0.png; Image.FromFile throws if it is missing.
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        // Width and height in pixels, each widened by 72, become the area's far
                        // corner.
                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;
                        // The image is disposed right after its size is read, which releases the
                        // PNG file before the next page is processed.
                        _mImage.Dispose();

                        pX[1] = 4978;
                        pX[2] = 4978;
                        pY[2] = 6749;
                        pY[3] = 6749;
                        // Only slots 1 to 3 receive values, and slots 0 and 4 keep the array's
                        // zeros. The four corners used are therefore (0,0), (W,0), (W,H) and
                        // (0,H), with W and H the widened sizes.
                        pX[1] = _mImageW;
                        pX[2] = _mImageW; pY[2] = _mImageH;
                        pY[3] = _mImageH;
                        // Area counter 0 and flag 1; the big-area generator registers its area
                        // with flag 0 instead.
                        npx = 0; npy = 1;

                        // Registers the whole page as a single area with the fixed value
                        // 0x00000000ffffffff; the element paths pass an element index in this
                        // position instead.
                        oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                        // Page 0 uses the plain output names; later pages insert _index before the
                        // extension. Page 3 becomes book__3.pdf and book_VI__3.pdf, with a double
                        // underscore that the rename step later trims.
                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Advances to the next page and its page ID before recomputing both code
                        // words.
                        iPageNum++;
                        gCurrentPageID++;
                        // S, O and B do not change between pages; recomputing them keeps each pass
                        // self-contained, and only the page ID parts differ from the previous
                        // pass.
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        // Code words for the next SetStartPosition call; with page ID 36 the low
                        // word's P part becomes 4 << 9 = 2048 in layouts 0 to 2.
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    // Any PointType other than 1 maps to 2 here; the later overloads map 0, 1 and
                    // 2 to 2, 3 and 4.
                    if (PointType == 1) //Point Type DOT use DOT bg OID
                    {
                        gPointType = "3";
                    }
                    else
                    {
                        gPointType = "2";
                    }
                    

                    // Writes the background-with-vector-images output to sBGPDFFIleName with image
                    // type 2, DPI selector 1 and PointType as the point size.
                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    // Writes the vector-images output to sBGWithVIPdfFileName with image type 1;
                    // both builds use the same registered pages.
                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    // Closes the first cycle; the second cycle below needs its own begin.
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Opens a second cycle on the same PDF; the page loop and EndBuildPublishImage inside
            // run only when the background-without-vector-images output is requested.
            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

             if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    // Page IDs and indexes restart so the second output gets the same page IDs as
                    // the first, starting again at StartPageID.
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // This loop only records names and advances the code words; no AddObjectInfo
                    // call is made in this cycle.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            // Same naming as the first cycle: book_WOVI_.pdf for page 0 and
                            // book_WOVI__2.pdf for page 2.
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;                        
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    if (PointType == 1) //Point Type DOT use DOT bg OID
                    {
                        gPointType = "3";
                    }
                    else
                    {
                        gPointType = "2";
                    }
                    // uDPI is not assigned in this block, so it carries 1 when the first cycle
                    // built something and 0 otherwise.
                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        gPOINTSIZE = PointType; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Renames the outputs. The B value for the names is taken from the raw key string's
            // characters at zero-based positions 4 and 5, not from the parsed gsBID.
            RenamePeldetorPDF(StartPageID, KeyStr.Substring(4, 2), bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage);

            // The success message is returned even if either build cycle failed to begin.
            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Same as the seven-argument overload plus a background-with-images output; runs
        /// PeldetorKeyCheck_OID4 first and stops on its error.
        /// </summary>
        public string GeneratePeldetorCode(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage)
        {
            string ErrString = "";

            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorCode_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCode_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage)
        {
            // Expects a successful OID4 key check on this instance. Compared with the
            // seven-argument variant, it also builds the background-with-images output, refuses
            // pages larger than the layout allows, maps PointType 0, 1, 2 to point types 2, 3, 4
            // and renames through RenamePeldetorPDF_OID4.
            string ErrString = "";

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            // Same inclusive page range test as the other generators.
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            // Refuses the run when the last page would need a page ID above the key's upper bound.
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            // Page size in millimetres, computed per page before the area is widened by 72.
            UInt32 pageWdithUint32=0; UInt32 pageHeightUint32 = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            // Extra name for the background-with-images output: book.pdf gives book_BGI_.pdf.
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                // The background-with-images output also needs registered pages, so it too
                // triggers the first cycle.
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImage.Dispose();
                        // Converts pixels at 300 per inch to millimetres and truncates: 2480
                        // pixels give 2480 * 25.4 / 300 = 209.97, stored as 209.
                        pageWdithUint32 = (uint)(_mImageW * 25.4 / 300);
                        pageHeightUint32 = (uint)(_mImageH * 25.4 / 300);
                        
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;

                        // Layout 3 allows pages up to 6242 mm on each side and layouts 0 to 2 up
                        // to 780 mm. An oversized page returns an error from inside the page loop,
                        // so nothing is renamed.
                        switch (gSID)
                        {
                            case 3:
                                if (pageWdithUint32 > 6242 || pageHeightUint32 > 6242)
                                {
                                    ErrString = "1PDF page size's width or height > 6242mm !";
                                    return ErrString;
                                }
                                break;
                            case 0:
                            case 1:
                            case 2:
                                if (pageWdithUint32 > 780 || pageHeightUint32 > 780)
                                {
                                    ErrString = "1PDF page size's width or height > 780mm !";
                                    return ErrString;
                                }
                                break;
                            default:
                                break;
                        }

                        // Starts from the full rectangle (0,0), (W,0), (W,H), (0,H), with slot 4
                        // back at the origin; only the first four points are passed.
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        npx = 0; npy = 1;

                        // One whole-page area per page with the fixed value, as in the
                        // seven-argument variant.
                        oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                        // Names for page 0 and later pages follow the same _index pattern, now for
                        // three outputs: page 5 gives book_BGI__5.pdf.
                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    // Values other than 0, 1 and 2 match no case and leave gPointType as an
                    // earlier run set it.
                    switch (PointType)
                    {
                        case 0: gPointType = "2";
                            break;
                        case 1: gPointType = "3";
                            break;
                        case 2: gPointType = "4";
                            break;
                    }


                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    // The background-with-images build uses a fixed point size of 2 and image type
                    // 3, not PointType; the mode flags are still false from their declaration.
                    if (bGenerateBGWithImage)
                    {
                        uDPI = 1; gPOINTSIZE = 2; byImageType = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    // Ends the first cycle before the second one begins on the same PDF.
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    // Second cycle: counters restart so this output shares the page IDs of the
                    // first.
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    switch (PointType)
                    {
                        case 0: gPointType = "2";
                            break;
                        case 1: gPointType = "3";
                            break;
                        case 2: gPointType = "4";
                            break;
                    }
                    if (bGenerateBGWithoutVImage)
                    {
                        // Builds the background-without-vector-images output with image type 2 and
                        // DPI selector 1.
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // The OID4 rename reads gsPointType and gsPointDPI, which only the array-taking
            // generators fill. The tags in these names therefore come from whatever an earlier
            // array-taking run left, or are empty.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Array variant: PointType, PointDPI and bPublishImageType each hold one entry per output
        /// kind, so all three need at least four entries. Runs PeldetorKeyCheck_OID4 first and
        /// returns its error unchanged.
        /// </summary>
        public string GeneratePeldetorCode_OID4(string KeyStr, string PDFFileName, int StartPageID, int[] PointType, bool[] bPublishImageType, int[] PointDPI)
        {
            string ErrString = "";
            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorCode_OID4_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, bPublishImageType, PointDPI);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCode_OID4_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int[] PointType, bool[] bPublishImageType, int[] PointDPI)
        {
            // Expects a successful OID4 key check on this instance. Index k of each array belongs
            // to one output: 0 background with vector images, 1 vector images, 2 background
            // without vector images, 3 background with images. Each build passes PointDPI[k] and
            // PointType[k] to the generator.
            string ErrString = "";

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            // Unpacks the four output switches in the fixed order used throughout, indexes 0 to 3.
            bool bGenerateBGWithVImage = bPublishImageType[0];
            bool bGenerateVImage = bPublishImageType[1];
            bool bGenerateBGWithoutVImage = bPublishImageType[2];
            bool bGenerateBGWithImage = bPublishImageType[3];

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            UInt32 pageWdithUint32 = 0; UInt32 pageHeightUint32 = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            // Turns each output's inputs into name tags: point types 0, 1, 2 become 2, 3, 4, and
            // DPI 0, 1 become D600, D1200. Other inputs keep the tag from an earlier run.
            for (int ii = 0; ii < 4; ii++)
            {
                switch (PointType[ii])
                {
                    case 0: gsPointType[ii] = "2";
                        break;
                    case 1: gsPointType[ii] = "3";
                        break;
                    case 2: gsPointType[ii] = "4";
                        break;
                }
                switch (PointDPI[ii])
                {
                    case 0: gsPointDPI[ii] = "D600";
                        break;
                    case 1: gsPointDPI[ii] = "D1200";
                        break;
                }
            }

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            // Output names are built from the PDF name minus its four-character extension, one per
            // output kind.
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // First cycle on the source PDF, with down-sampling at Default_DPI.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                // Runs when any output needing page areas is requested.
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    // Code word parts as in the other generators: S and O split by 2 and 16, page
                    // ID split by 16.
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // One pass per page the generator accepts; each pass reads the page image,
                    // checks its size and registers it.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImage.Dispose();
                        // Millimetre size at 300 pixels per inch, truncated toward zero.
                        pageWdithUint32 = (uint)(_mImageW * 25.4 / 300);
                        pageHeightUint32 = (uint)(_mImageH * 25.4 / 300);

                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;

                        // Only layout 3 has a size limit here, 6242 mm on either side; layouts 0
                        // to 2 accept any size in this variant.
                        switch (gSID)
                        {
                            case 3:
                                if (pageWdithUint32 > 6242 || pageHeightUint32 > 6242)
                                {
                                    ErrString = "1PDF page size's width or height > 6242mm !";
                                    return ErrString;
                                }
                                break;
                            case 0:
                            case 1:
                            case 2:
                                break;
                            default:
                                break;
                        }

                        // Whole-page rectangle from the widened image size; W and H include the
                        // extra 72.
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        npx = 0; npy = 1;

                        // The page is one area carrying the fixed value, with area counter 0 and
                        // flag 1.
                        oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Advances to the next page ID; the modulo and division by 16 then give
                        // its two P parts.
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Uses the settings at index 0, the background-with-vector-images entry.
                        uDPI = PointDPI[0]; gPOINTSIZE = PointType[0]; byImageType = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Index 1 settings for the vector-images output.
                        uDPI = PointDPI[1]; gPOINTSIZE = PointType[1]; byImageType = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    if (bGenerateBGWithImage)
                    {
                        // Index 3 settings for the background-with-images output, image type 3.
                        uDPI = PointDPI[3]; gPOINTSIZE = PointType[3]; byImageType = 3;
                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Second cycle for the output at index 2; it only runs its body when that output is
            // requested.
            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Collects names for the second output and advances page IDs, again without
                    // registering areas.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Index 2 settings, image type 2.
                        uDPI = PointDPI[2]; gPOINTSIZE = PointType[2]; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Renames every output into its subfolder, with name tags from the gsPointType and
            // gsPointDPI entries this method has just set.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }
        /// <summary>
        /// Generates one large area instead of a PDF's pages. The size comes from dWidth and
        /// dHeight, and the outputs go to sPath as BA_VI_.pdf and BA_Im_.tif. Runs
        /// PeldetorKeyCheck_OID4 first.
        /// </summary>
        public string GeneratePeldetorBigAreaCode_OID4(string KeyStr, string sPath, int StartPageID, int[] PointType, bool[] bPublishImageType, int[] PointDPI, double dWidth, double dHeight)
        {
            string ErrString = "";
            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorBigAreaCode_OID4_KeyPassed(KeyStr, sPath, StartPageID, PointType, bPublishImageType, PointDPI, dWidth, dHeight);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorBigAreaCode_OID4_KeyPassed(string KeyStr, string sPath, int StartPageID, int[] PointType, bool[] bPublishImageType, int[] PointDPI, double dWidth, double dHeight)
        {
            // Expects a successful OID4 key check. There is no PDF, so only the start page ID is
            // checked against the key range; no page count is read, and gPageNum keeps its earlier
            // value.
            string ErrString = "";
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            // Indexes 1 and 3 are built here. Index 0 only decides whether the cycle runs, and
            // index 2 plays no part in this method.
            bool bGenerateBGWithVImage = bPublishImageType[0];
            bool bGenerateVImage = bPublishImageType[1];
            bool bGenerateBGWithoutVImage = bPublishImageType[2];
            bool bGenerateBGWithImage = bPublishImageType[3];

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            UInt32 pageWdithUint32 = 0; UInt32 pageHeightUint32 = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            for (int ii = 0; ii < 4; ii++)
            {
                switch (PointType[ii])
                {
                    case 0: gsPointType[ii] = "2";
                        break;
                    case 1: gsPointType[ii] = "3";
                        break;
                    case 2: gsPointType[ii] = "4";
                        break;
                }
                switch (PointDPI[ii])
                {
                    case 0: gsPointDPI[ii] = "D600";
                        break;
                    case 1: gsPointDPI[ii] = "D1200";
                        break;
                }
            }

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            // Fixed base BA in the chosen folder, so each run writes the same names and the rename
            // step replaces earlier results.
            string strPDFNameLast = sPath + "\\" + "BA";
            string sBGPDFFIleName = strPDFNameLast + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast + "_VI_.pdf";
            string sBGWImgPdfFileName = strPDFNameLast + "_Im_.tif";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // Starts the cycle from a size instead of a file, passing dWidth and dHeight divided
            // by 10.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImageByInfo(dWidth / 10, dHeight / 10);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    // No SIDh is computed here; the S part of the high word is built from SID2
                    // instead.
                    SID2 = gSID % 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    // The high word for this generator puts OID / 16 at bit 18 and SID % 2 at bit
                    // 30: SID 1 and OID 20 give 262144 + 1073741824 = 1074003968 before the B and
                    // P parts are added.
                    iHIGH32 = (OIDh << 18) + (SID2 << 30) + (BIDh) + (PIDh);

                    // Every accepted page gets the same rectangle, taken from the requested size
                    // rather than from an image.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;

                        // Converts the size at 75 per 25.4 units and truncates: a dWidth of 254
                        // gives 750.
                        pageWdithUint32 = (uint)(dWidth * 75 / 25.4);
                        pageHeightUint32 = (uint)(dHeight * 75 / 25.4);

                        uint[] pX = new uint[5] { 0, pageWdithUint32, pageWdithUint32, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, pageHeightUint32, pageHeightUint32, 0 };

                        // Area counter and flag are both 0 for the big-area rectangle.
                        npx = 0; npy = 0;

                        oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                        // All pages share the same three names, so the rename step only looks at
                        // slot 0.
                        gTPDFName[iPageNum] = sBGPDFFIleName;
                        gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                        gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (OIDh << 18) + (SID2 << 30) + (BIDh) + (PIDh);
                    }
                
                    // The vector-images output is built with print mode, outline and suggestion
                    // all on, using the index 1 settings.
                    if (bGenerateVImage)
                    {
                        bPrintMode = true; bOutline = true; bSuggest = true;
                        byImageType = 1; uDPI = PointDPI[1]; gPOINTSIZE = PointType[1];
                        string strBGVIName = sBGWithVIPdfFileName;
                        oidPIGenerator.BuildPublishImage(strBGVIName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    // The image output uses a longer overload that also takes the size divided by
                    // 10; image type 0 is passed in the slot after bSuggest.
                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = true; bOutline = true; bSuggest = true;
                        byImageType = 0; uDPI = PointDPI[3];gPOINTSIZE = PointType[3];
                        string strBGIMGName = sBGWImgPdfFileName;
                        // Slot 0 is set again to the .tif name before the build.
                        gTPDFBGIName[0] = sBGWImgPdfFileName;
                        oidPIGenerator.BuildPublishImage(strBGIMGName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE, dWidth / 10, dHeight / 10);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

           // Renames only the vector-images and image outputs, adding the divided width and height
           // to their names.
           string sBackPDFName = RenameBigAreaPeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateVImage, bGenerateBGWithImage, dWidth/10, dHeight/10);

            // The rename result is appended to the success text.
            ErrString = "0Generate Peldetor code completely" + sBackPDFName;
            return ErrString;
        }
        /// <summary>
        /// Like the eight-argument GeneratePeldetorCode, but registers caller-supplied rectangles
        /// per page instead of the whole page; runs PeldetorKeyCheck_OID4 first.
        /// </summary>
        public string GeneratePeldetorCodeByArea(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            string ErrString = "";

            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorCodeByArea_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage, Tx, Ty, Tw, Th);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCodeByArea_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            // Expects a successful OID4 key check. Tx, Ty, Tw and Th are indexed [page][area], and
            // each page's row lists rectangles as x, y, width and height. Each row must end with
            // an entry whose width and height are both 0.
            string ErrString = "";

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // Same first cycle on the source PDF as the whole-page generators.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Pages are still stepped by SetStartPosition, with code words built exactly
                    // as in the whole-page variant.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        // The page image is still read, but its size only initialises the corner
                        // arrays, whose slots 0 to 3 the area loop then overwrites.
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;
                        _mImage.Dispose();
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        // Walks the page's areas until one with zero width and zero height; a row
                        // without that end entry runs past its end and throws
                        // IndexOutOfRangeException.
                        int i = 0;
                        npx = 0; npy = 1;
                        while (Tw[iPageNum][i] != 0 || Th[iPageNum][i] != 0)
                        {
                            // Builds the rectangle's corners clockwise from the top-left: x 100, y
                            // 50, width 200 and height 80 give (100,50), (300,50), (300,130),
                            // (100,130).
                            pX[0] = Tx[iPageNum][i];
                            pY[0] = Ty[iPageNum][i];
                            pX[1] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[1] = Ty[iPageNum][i];
                            pX[2] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[2] = Ty[iPageNum][i] + Th[iPageNum][i];
                            pX[3] = Tx[iPageNum][i];
                            pY[3] = Ty[iPageNum][i] + Th[iPageNum][i];
                            // Each area is registered with the fixed value, flag 1 and its own
                            // counter npx, which is 0 for the first area of the page.
                            oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                            npx++;
                            i++;
                        }

                        // Names per page follow the usual _index pattern for three outputs.
                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    // Point type for the names: 0, 1, 2 become 2, 3, 4.
                    switch (PointType)
                    {
                        case 0: gPointType = "2";
                            break;
                        case 1: gPointType = "3";
                            break;
                        case 2: gPointType = "4";
                            break;
                    }


                    // The three area-carrying outputs are all built with DPI selector 1 and
                    // PointType, differing only in image types 2, 1 and 3.
                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }

                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    // Second cycle with counters reset; only names and page IDs are advanced, with
                    // no areas registered.
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    // This second mapping overrides the first, so PointType 2 ends as 2 here, not
                    // 4.
                    if (PointType == 1) //Point Type DOT use DOT bg OID
                    {
                        gPointType = "3";
                    }
                    else
                    {
                        gPointType = "2";
                    }
                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Without-vector-images build with DPI selector 1, PointType as the point
                        // size and image type 2.
                        uDPI = 1; gPOINTSIZE = PointType; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // The OID4 rename reads the gsPointType and gsPointDPI arrays, which this method does
            // not fill.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Mixes position and element codes on one page. Each caller rectangle carries a type in
        /// PeldetorType, and type 0 rectangles get consecutive element indexes starting at
        /// StartIndex. Both keys are checked, the position key first.
        /// </summary>
        public string GeneratePeldetorCodeByArea_OID4(string PositionKeyStr, string ElementKeyStr, string PDFFileName, int StartPageID, int StartIndex, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th, uint[][] PeldetorType)
        {
            string ErrString = "";

            // The position key goes first because it sets the page ID fields that the checks below
            // use.
            ErrString = PeldetorKeyCheck_OID4(PositionKeyStr);            
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            // Page range and page count are checked here against the position key, before the
            // element key is read.
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            // The element key check only sets the SA to SD and index fields, so the position
            // fields from the first check survive it.
            ErrString = ElementKeyCheck_OID4(ElementKeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorCodeByArea_OID4_KeyPassed(PositionKeyStr, ElementKeyStr, PDFFileName, StartPageID, StartIndex, PointType, PointDPI, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage, Tx, Ty, Tw, Th, PeldetorType);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCodeByArea_OID4_KeyPassed(string PositionKeyStr, string ElementKeyStr, string PDFFileName, int StartPageID, int StartIndex, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th, uint[][] PeldetorType)
        {
            // Expects both key checks to have passed on this instance; the page ID range is not
            // checked again here.
            string ErrString = "";
            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            // The first element index must lie within the element key's range.
            if (StartIndex < gINID1 || StartIndex > gINID2)
            {
                ErrString = "1Start page ID must be located between " + gINID1.ToString() + " ~ " + gINID2.ToString();
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);

            // Tx.Length is the number of page rows supplied, so with gINID2 500 and StartIndex 498
            // at most 3 rows are accepted.
            if (StartIndex + Tx.Length - 1 > gINID2)
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;
            int ii = 0;

            for (ii = 0; ii < 4; ii++)
            {
                switch (PointType[ii])
                {
                    case 0: gsPointType[ii] = "2";
                        break;
                    case 1: gsPointType[ii] = "3";
                        break;
                    case 2: gsPointType[ii] = "4";
                        break;
                }
                switch (PointDPI[ii])
                {
                    case 0: gsPointDPI[ii] = "D600";
                        break;
                    case 1: gsPointDPI[ii] = "D1200";
                        break;
                }
            }

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // First cycle of the mixed generator; pages are registered only when an area-carrying
            // output is requested.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Steps pages with SetStartPosition using the position key's code words, while
                    // element areas on those pages use StartIndex.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;
                        _mImage.Dispose();
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        int i = 0;
                        npx = 0; npy = 0;
                        // Area loop with the same zero-width, zero-height end entry as the other
                        // area generators.
                        while (Tw[iPageNum][i] != 0 || Th[iPageNum][i] != 0)
                        {
                            pX[0] = Tx[iPageNum][i];
                            pY[0] = Ty[iPageNum][i];
                            pX[1] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[1] = Ty[iPageNum][i];
                            pX[2] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[2] = Ty[iPageNum][i] + Th[iPageNum][i];
                            pX[3] = Tx[iPageNum][i];
                            pY[3] = Ty[iPageNum][i] + Th[iPageNum][i];
                            // Type 0 areas carry an element index with flag 0; any other type gets
                            // the fixed position value with flag 1.
                            if (PeldetorType[iPageNum][i] == 0)
                            {
                                npy = 0;
                                // StartIndex rises once per type 0 area across all pages, so three
                                // element areas starting at 100 receive 100, 101 and 102.
                                oidPIGenerator.AddObjectInfo(iPageNum, (UInt64)StartIndex, pX, pY, 4, npx, npy);
                                StartIndex++;
                            }
                            else
                            {
                                npy = 1;
                                oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                            }
                            // The area counter counts every area on the page, of both kinds.
                            npx++;
                            i++;
                        }

                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Page ID and code words advance exactly as in the position-only
                        // generators.
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Positionally the generator receives PointDPI[0], PointType[0] and 2, in
                        // the same slots where other calls pass DPI selector, point size and image
                        // type; only the local names are reused differently.
                        byImageType = PointDPI[0]; uDPI = PointType[0]; gPOINTSIZE = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // The slots receive PointDPI[1], PointType[1] and image type 1.
                        byImageType = PointDPI[1]; uDPI = PointType[1]; gPOINTSIZE = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // The slots receive PointDPI[3], PointType[3] and image type 3.
                        byImageType = PointDPI[3]; uDPI = PointType[3]; gPOINTSIZE = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    // Second cycle: names and page IDs only.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    // Output index 2 uses the usual order: DPI, point type, then image type 2.
                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = PointDPI[2]; gPOINTSIZE = PointType[2]; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Position-style names are used even for pages that also carry element areas.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Forwards unchanged to GeneratePositionCodeByArea_OID4; this overload takes no element
        /// key.
        /// </summary>
        public string GeneratePeldetorCodeByArea_OID4(string KeyStr, string PDFFileName, int StartPageID, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            return GeneratePositionCodeByArea_OID4( KeyStr, PDFFileName, StartPageID, PointType, PointDPI, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage, Tx, Ty, Tw, Th);
        }

        /// <summary>
        /// Area generator for position codes only, with per-output settings in PointType and
        /// PointDPI; runs PeldetorKeyCheck_OID4 first and returns its error unchanged.
        /// </summary>
        public string GeneratePositionCodeByArea_OID4(string KeyStr, string PDFFileName, int StartPageID, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            string ErrString = "";

            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePositionCodeByArea_OID4_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, PointDPI, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage, Tx, Ty, Tw, Th);
        }

        // The generation that follows a passed key check.
        internal string GeneratePositionCodeByArea_OID4_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            // Expects a successful OID4 key check. Every rectangle is a position area with the
            // fixed value and flag 1, and the rows in Tx to Th end with a zero-width, zero-height
            // entry.
            string ErrString = "";

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;
            int ii = 0;

            // Fills the per-output name tags before anything is built.
            for (ii = 0; ii < 4; ii++)
            {
                switch (PointType[ii])
                {
                    case 0: gsPointType[ii] = "2";
                        break;
                    case 1: gsPointType[ii] = "3";
                        break;
                    case 2: gsPointType[ii] = "4";
                        break;
                }
                switch (PointDPI[ii])
                {
                    case 0: gsPointDPI[ii] = "D600";
                        break;
                    case 1: gsPointDPI[ii] = "D1200";
                        break;
                }
            }

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // First cycle on the source PDF.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Page loop: reads the page image, then registers each caller rectangle on
                    // that page.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;
                        _mImage.Dispose();
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        int i = 0;
                        npx = 0; npy = 1;
                        // Registers the page's rectangles in order, counter 0 upward.
                        while (Tw[iPageNum][i] != 0 || Th[iPageNum][i] != 0)
                        {
                            pX[0] = Tx[iPageNum][i];
                            pY[0] = Ty[iPageNum][i];
                            pX[1] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[1] = Ty[iPageNum][i];
                            pX[2] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[2] = Ty[iPageNum][i] + Th[iPageNum][i];
                            pX[3] = Tx[iPageNum][i];
                            pY[3] = Ty[iPageNum][i] + Th[iPageNum][i];
                            oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                            npx++;
                            i++;
                        }

                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Advances to the next page ID before recomputing the code words.
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // The positional slots again carry DPI selector, point type and image type
                        // 2.
                        byImageType = PointDPI[0]; uDPI = PointType[0]; gPOINTSIZE = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        byImageType = PointDPI[1]; uDPI = PointType[1]; gPOINTSIZE = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        byImageType = PointDPI[3]; uDPI = PointType[3];  gPOINTSIZE = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithoutVImage)
                {
                    // The second cycle restarts page IDs at StartPageID for the output at index 2.
                    gTotalPageID = StartPageID;
                    gCurrentPageID = gTotalPageID;
                    gCurPageIndex = 0;
                    iPageNum = 0;
                    bPrintMode = false;

                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }
                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }
                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = PointDPI[2]; gPOINTSIZE = PointType[2]; byImageType = 2;
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Renames with tags from the arrays set at the start of this method.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Element-only generator: each caller rectangle gets a consecutive element index starting
        /// at Index. Runs ElementKeyCheck_OID4 on KeyStr first, so no position key is needed.
        /// </summary>
        public string GenerateElementCodeByArea_OID4(string KeyStr, string PDFFileName, int Index, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            string ErrString = "";
            ErrString = ElementKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GenerateElementCodeByArea_OID4_KeyPassed(KeyStr, PDFFileName, Index, PointType, PointDPI, bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage, Tx, Ty, Tw, Th);
        }

        // The generation that follows a passed key check.
        internal string GenerateElementCodeByArea_OID4_KeyPassed(string KeyStr, string PDFFileName, int Index, int[] PointType, int[] PointDPI, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage, uint[][] Tx, uint[][] Ty, uint[][] Tw, uint[][] Th)
        {
            // Expects a successful element key check. Pages are walked by the PDF page count, not
            // by SetStartPosition, and no code words are computed.
            string ErrString = "";
            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            // Index must lie within the element key's index range.
            if (Index < gINID1 || Index > gINID2)
            {
                ErrString = "1Start page ID must be located between " + gINID1.ToString() + " ~ " + gINID2.ToString();
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);

            // Counts page rows, not areas: with gINID2 500 and Index 499, two rows are allowed.
            if (Index + Tx.Length - 1 > gINID2)
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            int iPageNum = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;
            int ii = 0;
            for (ii = 0; ii < 4; ii++)
            {
                switch (PointType[ii])
                {
                    case 0: gsPointType[ii] = "2";
                        break;
                    case 1: gsPointType[ii] = "3";
                        break;
                    case 2: gsPointType[ii] = "4";
                        break;
                }
                switch (PointDPI[ii])
                {
                    case 0: gsPointDPI[ii] = "D600";
                        break;
                    case 1: gsPointDPI[ii] = "D1200";
                        break;
                }
            }

            // gTotalPageID is not reset in this method, so the page counter starts from whatever
            // an earlier check or run left.
            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGPDFFIleName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_.pdf";
            string sBGWithVIPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_VI_.pdf";
            string sBGWOVImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_WOVI_.pdf";
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // Both cycles still begin on the source PDF even though no position code words are
            // set.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithVImage || bGenerateVImage || bGenerateBGWithImage)
                {
                    ii = 0;
                    // One pass per PDF page, so Tx to Th need a row for each of the gPageNum
                    // pages.
                    while (ii < gPageNum)
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;
                        _mImage.Dispose();
                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        int i = 0;
                        npx = 0; npy = 0;
                        // Same zero-width, zero-height end entry rule as the other area loops.
                        while (Tw[iPageNum][i] != 0 || Th[iPageNum][i] != 0)
                        {
                            pX[0] = Tx[iPageNum][i];
                            pY[0] = Ty[iPageNum][i];
                            pX[1] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[1] = Ty[iPageNum][i];
                            pX[2] = Tx[iPageNum][i] + Tw[iPageNum][i];
                            pY[2] = Ty[iPageNum][i] + Th[iPageNum][i];
                            pX[3] = Tx[iPageNum][i];
                            pY[3] = Ty[iPageNum][i] + Th[iPageNum][i];
                            // Every area here is an element area with flag 0; starting at Index
                            // 120, the first areas get 120, 121 and so on.
                            oidPIGenerator.AddObjectInfo(iPageNum, (UInt64)Index, pX, pY, 4, npx, npy);
                            Index++;
                            npx++;
                            i++;
                        }

                        if (iPageNum == 0)
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName;
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName;
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFName[iPageNum] = sBGPDFFIleName.Substring(0, sBGPDFFIleName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFVIName[iPageNum] = sBGWithVIPdfFileName.Substring(0, sBGWithVIPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Moves to the next page; ii bounds the loop at gPageNum.
                        iPageNum++;
                        gCurrentPageID++;
                        ii++;
                    }

                    if (bGenerateBGWithVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Same positional slots as in the mixed generator: DPI selector, point
                        // type, image type 2.
                        byImageType = PointDPI[0]; uDPI = PointType[0]; gPOINTSIZE = 2;

                        oidPIGenerator.BuildPublishImage(sBGPDFFIleName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        byImageType = PointDPI[1]; uDPI = PointType[1]; gPOINTSIZE = 1;

                        oidPIGenerator.BuildPublishImage(sBGWithVIPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }

                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        byImageType = PointDPI[3]; uDPI = PointType[3]; gPOINTSIZE = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                // The second cycle only records names for the output at index 2.
                if (bGenerateBGWithoutVImage)
                {
                    ii = 0;
                    iPageNum = 0;
                    while (ii < gPageNum)
                    {
                        if (iPageNum == 0)
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName;
                        }
                        else
                        {
                            gTPDFWOVIName[iPageNum] = sBGWOVImgPdfFileName.Substring(0, sBGWOVImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }

                        iPageNum++;
                        gCurrentPageID++;
                        ii++;
                    }
                    if (bGenerateBGWithoutVImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        uDPI = PointDPI[2]; gPOINTSIZE = PointType[2]; byImageType = 2;
                        // Without-vector-images build with the index 2 settings.
                        oidPIGenerator.BuildPublishImage(sBGWOVImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, uDPI, gPOINTSIZE, byImageType);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Element names carry the four S fields as integers instead of page IDs.
            RenameElementCodePDF_OID4(gSAID.ToString(), gSBID.ToString(), gSCID.ToString(), gSDID.ToString(), bGenerateBGWithVImage, bGenerateVImage, bGenerateBGWithoutVImage, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }

        /// <summary>
        /// Builds only the background-with-images output over whole pages; runs
        /// PeldetorKeyCheck_OID4 first.
        /// </summary>
        public string GeneratePeldetorCodeForTForm(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithImage)
        {
            string ErrString = "";

            ErrString = PeldetorKeyCheck_OID4(KeyStr);
            if (ErrString.Substring(0, 1) == "1")
            {
                return ErrString;
            }
            return GeneratePeldetorCodeForTForm_KeyPassed(KeyStr, PDFFileName, StartPageID, PointType, bGenerateBGWithImage);
        }

        // The generation that follows a passed key check.
        internal string GeneratePeldetorCodeForTForm_KeyPassed(string KeyStr, string PDFFileName, int StartPageID, int PointType, bool bGenerateBGWithImage)
        {
            // Expects a successful OID4 key check. Only the background-with-images name is
            // prepared, and there is no second cycle.
            string ErrString = "";

            if (PDFFileName == "")
            {
                ErrString = "1Please select PDF file first !";
                return ErrString;
            }
            if (StartPageID < Int32.Parse(gsPID1) || StartPageID > Int32.Parse(gsPID2))
            {
                ErrString = "1Start page ID must be located between " + gsPID1 + " ~ " + gsPID2;
                return ErrString;
            }
            gPageNum = GetPDFPageNumber(PDFFileName);
            if (gPageNum + StartPageID - 1 > Int32.Parse(gsPID2))
            {
                ErrString = "1Not enough code page for this PDF to generate !";
                return ErrString;
            }

            gTotalPageID = StartPageID;

            int iPageNum = 0;
            int iLOW32 = 0, iHIGH32 = 0;
            int SID2 = 0, OID16 = 0, BIDw = 0, BIDh = 0, PIDw = 0, PIDh = 0;
            bool bPrintMode = false; bool bOutline = false; bool bSuggest = false;
            bool bDownSample = true;
            int uDPI = 0; int gPOINTSIZE = 0; int byImageType = 0;

            gCurrentPageID = gTotalPageID;
            gCurPageIndex = 0;
            string strOIDInfoName = "";
            string strPDFNameLast = PDFFileName;
            string sBGWImgPdfFileName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_BGI_.pdf";

            OIDBeginBuildState eBeginBuildState = OIDBeginBuildState.eBBState_OK;
            // Single cycle; the output without vector images is not produced by this method.
            eBeginBuildState = (OIDBeginBuildState)oidPIGenerator.BeginBuildPublishImage(strPDFNameLast.ToCharArray(), bDownSample, Default_DPI);
            CheckOidBuildState(eBeginBuildState);

            if (eBeginBuildState == OIDBeginBuildState.eBBState_OK)
            {
                if (bGenerateBGWithImage)
                {
                    SID2 = gSID % 2;
                    int SIDh = gSID / 2;
                    OID16 = gOID % 16;
                    int OIDh = gOID / 16;
                    int curpageid_w = gCurrentPageID % 16;
                    int curpageid_h = gCurrentPageID / 16;
                    BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                    switch (gSID)
                    {
                        case 0:
                        case 1:
                        case 2:
                            int BIDw5 = gBID % 32;
                            int BIDh5 = gBID / 32;
                            BIDw = BIDw5 << 13;
                            BIDh = BIDh5 << 13;
                            PIDw = curpageid_w << 9;
                            PIDh = curpageid_h << 9;
                            break;
                        case 3:
                            int BIDw8 = gBID % 4;
                            int BIDh8 = gBID / 4;
                            BIDw = BIDw8 << 16;
                            BIDh = BIDh8 << 16;
                            PIDw = curpageid_w << 12;
                            PIDh = curpageid_h << 12;
                            break;
                    }

                    iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                    iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);

                    // Position code words are computed per page as in the other generators.
                    while (oidPIGenerator.SetStartPosition(iPageNum, iLOW32, iHIGH32))
                    {
                        int npx = 0; int npy = 0;
                        strOIDInfoName = strPDFNameLast.Substring(0, strPDFNameLast.Length - 4) + "_page" + iPageNum.ToString() + ".png";
                        Image _mImage;
                        // The page image is read for the rectangle size, so it must exist for
                        // every page the generator accepts.
                        _mImage = Image.FromFile(strOIDInfoName);

                        uint _mImageW = (uint)_mImage.Width, _mImageH = (uint)_mImage.Height;
                        _mImage.Dispose();

                        _mImageW = _mImageW + 72;
                        _mImageH = _mImageH + 72;

                        uint[] pX = new uint[5] { 0, _mImageW, _mImageW, 0, 0 };
                        uint[] pY = new uint[5] { 0, 0, _mImageH, _mImageH, 0 };

                        npx = 0; npy = 1;

                        // Whole page as one area with the fixed value, counter 0 and flag 1.
                        oidPIGenerator.AddObjectInfo(iPageNum, 0x00000000ffffffff, pX, pY, 4, npx, npy);
                        if (iPageNum == 0)
                        {
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName;
                        }
                        else
                        {
                            gTPDFBGIName[iPageNum] = sBGWImgPdfFileName.Substring(0, sBGWImgPdfFileName.Length - 4) + "_" + iPageNum + ".pdf";
                        }
                        // Advances to the next page ID and recomputes the code words.
                        iPageNum++;
                        gCurrentPageID++;
                        SID2 = gSID % 2;
                        SIDh = gSID / 2;
                        OID16 = gOID % 16;
                        OIDh = gOID / 16;
                        curpageid_w = gCurrentPageID % 16;
                        curpageid_h = gCurrentPageID / 16;
                        BIDw = 0; BIDh = 0; PIDw = 0; PIDh = 0;
                        switch (gSID)
                        {
                            case 0:
                            case 1:
                            case 2:
                                int BIDw5 = gBID % 32;
                                int BIDh5 = gBID / 32;
                                BIDw = BIDw5 << 13;
                                BIDh = BIDh5 << 13;
                                PIDw = curpageid_w << 9;
                                PIDh = curpageid_h << 9;
                                break;
                            case 3:
                                int BIDw8 = gBID % 4;
                                int BIDh8 = gBID / 4;
                                BIDw = BIDw8 << 16;
                                BIDh = BIDh8 << 16;
                                PIDw = curpageid_w << 12;
                                PIDh = curpageid_h << 12;
                                break;
                        }
                        iLOW32 = (SID2 << 22) + (OID16 << 18) + (BIDw) + (PIDw);
                        iHIGH32 = (SIDh << 22) + (OIDh << 18) + (BIDh) + (PIDh);
                    }

                    // PointType only sets gPointType; the build below uses fixed settings.
                    switch (PointType)
                    {
                        case 0: gPointType = "2";
                            break;
                        case 1: gPointType = "3";
                            break;
                        case 2: gPointType = "4";
                            break;
                    }


                    if (bGenerateBGWithImage)
                    {
                        bPrintMode = false; bOutline = false; bSuggest = false;
                        // Fixed values 1, 2 and 3 go into the slots other calls use for DPI
                        // selector, point size and image type.
                        byImageType = 1; uDPI = 2; gPOINTSIZE = 3;

                        oidPIGenerator.BuildPublishImage(sBGWImgPdfFileName.ToCharArray(), bPrintMode, bOutline,
                            bSuggest, byImageType, uDPI, gPOINTSIZE);
                    }
                    gCurPageIndex++;
                    oidPIGenerator.EndBuildPublishImage();
                }
            }

            // Only the background-with-images flag is passed on, so the rename touches nothing
            // else.
            RenamePeldetorPDF_OID4(StartPageID, gsSID, gsOID, gsBID, false, false, false, bGenerateBGWithImage);

            ErrString = "0Generate Peldetor code completely";
            return ErrString;
        }
        
        /// <summary>
        /// Returns the page count iTextSharp reports for the file; a missing or unreadable file
        /// raises the reader's exception to the caller.
        /// </summary>
        public int GetPDFPageNumber(string PDFName)
        {
            PdfReader reader = new PdfReader(PDFName);
            return reader.NumberOfPages;
        }


        /// <summary>
        /// Moves each page's outputs into subfolders beside them and renames them with point type,
        /// gsSize, BID and the page's page ID. Works from the names stored in gTPDFName,
        /// gTPDFVIName and gTPDFWOVIName for the first gPageNum pages.
        /// </summary>
        private void RenamePeldetorPDF(int SP, string BID, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage)
        {
            // One pass per PDF page; pp is the page index the generator loop stored the names
            // under.
            for (int pp = 0; pp < gPageNum; pp++)
            {
                string fname;
                string newdir;
                string filename;
                string fullpathfile;

                if (pp == 0)
                {
                    if (bGenerateBGWithVImage)
                    {
                        // Background-with-vector-images files go to a Bg with Vector Images folder
                        // next to the source, created on first use.
                        newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                        filename = Path.GetFileName(gTPDFName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Page 0 drops .pdf and appends 0 and the bracketed tags. With point type
                        // 3, BID 12 and page ID 10, book_.pdf becomes book_0(Tmx3, then gsSize,
                        // then B12P010).pdf, with the page ID padded to three digits.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        // Only existing files move; an older file at the target name is deleted
                        // first so File.Move does not throw.
                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }
                    }

                    if (bGenerateVImage)
                    {
                        // The vector-images output goes to a Vector Images folder.
                        newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                        filename = Path.GetFileName(gTPDFVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithoutVImage)
                    {
                        // The without-vector-images output goes to a Bg without Vector Images
                        // folder.
                        newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                        filename = Path.GetFileName(gTPDFWOVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFWOVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFWOVIName[pp], fname);
                        }
                    }
                }
                else
                {
                    // Pages 1 to 9 carry _N.pdf after the double underscore, six characters that
                    // are cut and replaced by N, so book__3.pdf becomes book_3 followed by the
                    // tags.
                    if (pp < 10)
                    {
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // For page 3 of book.pdf, book__3.pdf in the new folder loses _3.pdf
                            // and gains 3 plus the tags.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }

                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                    }
                    else if (pp < 100 && pp >= 10)
                    {
                        // Pages 10 to 99 cut seven characters, _NN.pdf, so book__12.pdf becomes
                        // book_12 followed by the tags.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // For page 12, book__12.pdf loses _12.pdf and gains 12 plus the tags.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                    }
                    else
                    {
                        // Pages from 100 cut eight characters, _NNN.pdf, which matches page
                        // indexes up to 999.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // For page 123, book__123.pdf loses _123.pdf before 123 and the tags
                            // are added.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Same moves and names as the five-flag RenamePeldetorPDF, plus the background-with-images
        /// output in a Bg with Images folder.
        /// </summary>
        private void RenamePeldetorPDF(int SP, string BID, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage)
        {
            for (int pp = 0; pp < gPageNum; pp++)
            {
                string fname;
                string newdir;
                string filename;
                string fullpathfile;

                if (pp == 0)
                {
                    if (bGenerateBGWithVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                        filename = Path.GetFileName(gTPDFName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }
                    }

                    if (bGenerateVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                        filename = Path.GetFileName(gTPDFVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithoutVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                        filename = Path.GetFileName(gTPDFWOVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFWOVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFWOVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithImage)
                    {
                        // Background-with-images files follow the same pattern in their own
                        // folder.
                        newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                        filename = Path.GetFileName(gTPDFBGIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                        if (File.Exists(gTPDFBGIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFBGIName[pp], fname);
                        }
                    }
                }
                else
                {
                    // Single-digit pages trim six characters before adding the index.
                    if (pp < 10)
                    {
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }

                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // The same trimming applies to the background-with-images names, page
                            // 3 giving book_BGI_3 followed by the tags.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else if (pp < 100 && pp >= 10)
                    {
                        // Two-digit pages trim seven characters.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else
                    {
                        // Three-digit pages trim eight characters.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// OID4 rename: same folders and trimming as RenamePeldetorPDF, but the bracket holds the
        /// output's point type, S, O, B, the padded page ID and the DPI tag. With point type 3, SID
        /// 2, OID 020, BID 0040, page ID 13 and D600, page 3 of book.pdf becomes
        /// book_3(Tmx3S2O020B0040P013D600).pdf.
        /// </summary>
        private void RenamePeldetorPDF_OID4(int SP, string SID, string OID, string BID, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage)
        {
            for (int pp = 0; pp < gPageNum; pp++)
            {
                string fname;
                string newdir;
                string filename;
                string fullpathfile;

                if (pp == 0)
                {
                    if (bGenerateBGWithVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                        filename = Path.GetFileName(gTPDFName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Output index 0 takes gsPointType[0] and gsPointDPI[0]; the other outputs
                        // below use their own index.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[0] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[0] + ").pdf";

                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }

                    }

                    if (bGenerateVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                        filename = Path.GetFileName(gTPDFVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Vector-images names take the index 1 tags.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[1] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[1] + ").pdf";

                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }
                    if (bGenerateBGWithoutVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                        filename = Path.GetFileName(gTPDFWOVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Without-vector-images names take the index 2 tags.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[2] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[2] + ").pdf";

                        if (File.Exists(gTPDFWOVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFWOVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                        filename = Path.GetFileName(gTPDFBGIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Background-with-images names take the index 3 tags.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[3] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[3] + ").pdf";

                        if (File.Exists(gTPDFBGIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFBGIName[pp], fname);
                        }
                    }
                }
                else
                {
                    // Pages 1 to 9: cut _N.pdf and append N.
                    if (pp < 10)
                    {
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // Padding keeps page IDs at least three digits long: page ID 7 prints
                            // as P007 and 1234 as P1234.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[0] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[1] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }

                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[2] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }

                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[3] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else if (pp < 100 && pp >= 10)
                    {
                        // Pages 10 to 99: cut _NN.pdf.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // The existing target is deleted first so the move cannot collide with
                            // an earlier run's file.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[0] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }

                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[1] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[2] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[3] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else
                    {
                        // Pages from 100: cut _NNN.pdf.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[0] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[1] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[2] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[3] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Element rename: same folders and trimming, but the bracket holds the output's point
        /// type, the four S fields and the DPI tag, with no page ID. With point type 3, SA 1, SB
        /// 20, SC 300, SD 4 and D600, page 0 of book.pdf becomes
        /// book_0(Tmx3SA1SB20SC300SD4D600).pdf.
        /// </summary>
        private void RenameElementCodePDF_OID4(string SA, string SB, string SC, string SD, bool bGenerateBGWithVImage, bool bGenerateVImage, bool bGenerateBGWithoutVImage, bool bGenerateBGWithImage)
        {
            for (int pp = 0; pp < gPageNum; pp++)
            {
                string fname;
                string newdir;
                string filename;
                string fullpathfile;

                if (pp == 0)
                {
                    if (bGenerateBGWithVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                        filename = Path.GetFileName(gTPDFName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        // Since page IDs are absent, pages differ in name only by the index before
                        // the bracket.
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[0] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[0] + ").pdf";

                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }
                    }

                    if (bGenerateVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                        filename = Path.GetFileName(gTPDFVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[1] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[1] + ").pdf";

                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithoutVImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                        filename = Path.GetFileName(gTPDFWOVIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[2] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[2] + ").pdf";

                        if (File.Exists(gTPDFWOVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFWOVIName[pp], fname);
                        }
                    }

                    if (bGenerateBGWithImage)
                    {
                        newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                        filename = Path.GetFileName(gTPDFBGIName[pp]);
                        if (!Directory.Exists(newdir))
                        {
                            Directory.CreateDirectory(newdir);
                        }
                        fullpathfile = newdir + "\\" + filename;
                        fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[3] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[3] + ").pdf";

                        if (File.Exists(gTPDFBGIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFBGIName[pp], fname);
                        }
                    }
                }
                else
                {
                    // Pages 1 to 9 trim six characters.
                    if (pp < 10)
                    {
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            // For page 3, book__3.pdf becomes book_3 followed by the element tags.
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[0] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[1] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }

                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[2] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 6) + pp + "(Tmx" + gsPointType[3] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else if (pp < 100 && pp >= 10)
                    {
                        // Pages 10 to 99 trim seven characters.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[0] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[1] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[2] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 7) + pp + "(Tmx" + gsPointType[3] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                    else
                    {
                        // Pages from 100 trim eight characters.
                        if (bGenerateBGWithVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFName[pp]) + "\\Bg with Vector Images";
                            filename = Path.GetFileName(gTPDFName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[0] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[0] + ").pdf";
                            if (File.Exists(gTPDFName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFName[pp], fname);
                            }
                        }

                        if (bGenerateVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\Vector Images";
                            filename = Path.GetFileName(gTPDFVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[1] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[1] + ").pdf";
                            if (File.Exists(gTPDFVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithoutVImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFWOVIName[pp]) + "\\Bg without Vector Images";
                            filename = Path.GetFileName(gTPDFWOVIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[2] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[2] + ").pdf";
                            if (File.Exists(gTPDFWOVIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFWOVIName[pp], fname);
                            }
                        }
                        if (bGenerateBGWithImage)
                        {
                            newdir = Path.GetDirectoryName(gTPDFBGIName[pp]) + "\\Bg with Images";
                            filename = Path.GetFileName(gTPDFBGIName[pp]);
                            if (!Directory.Exists(newdir))
                            {
                                Directory.CreateDirectory(newdir);
                            }
                            fullpathfile = newdir + "\\" + filename;
                            fname = fullpathfile.Substring(0, fullpathfile.Length - 8) + pp + "(Tmx" + gsPointType[3] + "SA" + SA + "SB" + SB + "SC" + SC + "SD" + SD + gsPointDPI[3] + ").pdf";

                            if (File.Exists(gTPDFBGIName[pp]))
                            {
                                if (File.Exists(fname))
                                {
                                    File.Delete(fname);
                                }
                                File.Move(gTPDFBGIName[pp], fname);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Renames the big-area outputs from slot 0 into BA Vector Images and BA Images folders,
        /// adding W and H with the sizes given. Returns backFName, which is never reassigned, so
        /// the caller receives an empty string.
        /// </summary>
        private string RenameBigAreaPeldetorPDF_OID4(int SP, string SID, string OID, string BID,  bool bGenerateVImage, bool bGenerateImage, double w, double h)
        {
            int pp = 0;            
                string fname;
                string newdir;
                string filename;
                string fullpathfile;
                string backFName = "";

                if (bGenerateVImage)
                {
                    newdir = Path.GetDirectoryName(gTPDFVIName[pp]) + "\\BA Vector Images";
                    filename = Path.GetFileName(gTPDFVIName[pp]);
                    if (!Directory.Exists(newdir))
                    {
                        Directory.CreateDirectory(newdir);
                    }
                    fullpathfile = newdir + "\\" + filename;
                    // Example: point type 3, SID 2, OID 020, BID 0040, start 5, D600, w 25.4 and h
                    // 10 give BA_VI_0(Tmx3S2O020B0040P005D600W25.4H10).pdf. double.ToString
                    // follows the current culture, so the decimal separator can differ.
                    fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[1] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[1] +"W"+ w.ToString()+"H"+h.ToString()+ ").pdf";

                    if (File.Exists(gTPDFVIName[pp]))
                    {
                        if (File.Exists(fname))
                        {
                            File.Delete(fname);
                        }
                        File.Move(gTPDFVIName[pp], fname);
                    }
                }
                if (bGenerateImage)
                {
                    newdir = Path.GetDirectoryName(gTPDFBGIName[0]) + "\\BA Images";
                    filename = Path.GetFileName(gTPDFBGIName[0]);
                    if (!Directory.Exists(newdir))
                    {
                        Directory.CreateDirectory(newdir);
                    }
                    fullpathfile = newdir + "\\" + filename;
                    // The image output keeps its .tif extension; trimming four characters removes
                    // .tif before the tags are added.
                    fname = fullpathfile.Substring(0, fullpathfile.Length - 4) + "0(Tmx" + gsPointType[3] + "S" + SID + "O" + OID + "B" + BID + "P" + (SP + pp).ToString("000") + gsPointDPI[3] +"W" + w.ToString() + "H" + h.ToString()+ ").tif";
                    if (File.Exists(gTPDFBGIName[0]))
                    {
                        if (File.Exists(fname))
                        {
                            File.Delete(fname);
                        }
                        File.Move(gTPDFBGIName[0], fname);
                    }
                }           
                return backFName;
        }

        /// <summary>
        /// Renames in place, without subfolders, both the background-with-vector-images and the
        /// vector-images names of every page, using gPointType, gsSize and BID. It applies the same
        /// trimming of 4, 6, 7 or 8 characters by page index.
        /// </summary>
        private void RenamePeldetorPDF(int SP, string BID)
        {
            for (int pp = 0; pp < gPageNum; pp++)
            {
                string fname;

                if (pp == 0)
                {
                    // Here the whole stored path is trimmed, so the result stays in the source
                    // folder.
                    fname = gTPDFName[pp].Substring(0, gTPDFName[pp].Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                    if (File.Exists(gTPDFName[pp]))
                    {
                        if (File.Exists(fname))
                        {
                            File.Delete(fname);
                        }
                        File.Move(gTPDFName[pp], fname);
                    }

                    // The vector-images name of page 0 gets the same 0 and tags.
                    fname = gTPDFVIName[pp].Substring(0, gTPDFVIName[pp].Length - 4) + "0(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                    if (File.Exists(gTPDFVIName[pp]))
                    {
                        if (File.Exists(fname))
                        {
                            File.Delete(fname);
                        }
                        File.Move(gTPDFVIName[pp], fname);
                    }
                }
                else
                {
                    if (pp < 10)
                    {
                        // Pages 1 to 9 lose _N.pdf from the full path before N and the tags are
                        // appended.
                        fname = gTPDFName[pp].Substring(0, gTPDFName[pp].Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }

                        fname = gTPDFVIName[pp].Substring(0, gTPDFVIName[pp].Length - 6) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }
                    else if (pp < 100 && pp >= 10)
                    {
                        // Pages 10 to 99 lose _NN.pdf.
                        fname = gTPDFName[pp].Substring(0, gTPDFName[pp].Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }

                        fname = gTPDFVIName[pp].Substring(0, gTPDFVIName[pp].Length - 7) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }
                    else
                    {
                        // Pages from 100 lose _NNN.pdf.
                        fname = gTPDFName[pp].Substring(0, gTPDFName[pp].Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFName[pp], fname);
                        }

                        fname = gTPDFVIName[pp].Substring(0, gTPDFVIName[pp].Length - 8) + pp + "(Tmx" + gPointType + gsSize + "B" + BID + "P" + (SP + pp).ToString("000") + ").pdf";
                        if (File.Exists(gTPDFVIName[pp]))
                        {
                            if (File.Exists(fname))
                            {
                                File.Delete(fname);
                            }
                            File.Move(gTPDFVIName[pp], fname);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Computes the checksum string that the key checks compare with the part after ';'. Each
        /// input character yields one output character from 0 to 9 or A to Z, so the result is as
        /// long as the input; more than 80 characters overflow outbuf and throw.
        /// </summary>
        public string DecodeLicense_PeldetorKey(string KeyStr)
        {
            char[] buffer;
            char[] outbuf = new char[80];
            string Opstr = "";
            int buflen;
            long i, j, k, marker;
            long t = 1;

            buffer = KeyStr.ToCharArray();
            buflen = KeyStr.Length;

            // k stays 0 for the first two characters and is then the code of a character counted
            // from the end.
            k = 0;
            for (i = 0; i < buflen; i++)
            {
                // Convert.ToByte throws OverflowException for characters above code 255.
                j = System.Convert.ToByte(buffer[i]);
                // For i of 2 and above this reads index buflen + 1 - i: the last character at i =
                // 2, moving down toward index 2, so it stays in range.
                if (i > 1)
                    k = System.Convert.ToByte(buffer[buflen + 1 - i]);
                // Mixes the character code, the running value t and k, then reduces modulo 36. For
                // the input AB at i = 0, j = 65 * 2 + 2 = 132, then (132 * 1 - 12) % 36 = 12,
                // giving C.
                j = (j * 2) + (t * 2) + k;
                j = ((j * (i + t)) + (t * i) - 12) % 36;

                // Values 0 to 9 map to the digits via +48, and 10 to 35 map to A to Z via +55.
                if (j >= 0 && j <= 9)
                    outbuf[i] = System.Convert.ToChar(j + 48);
                else
                    outbuf[i] = System.Convert.ToChar(j + 55);

                // The next t is j * j * i, so t is 0 when the second character is processed. In
                // the AB example, i = 1 then gives (132 - 12) % 36 = 12 again, so AB yields CC.
                marker = j * j * i;
                t = marker;
                Opstr += outbuf[i].ToString();
            }
            return Opstr;
        }
    }
}
