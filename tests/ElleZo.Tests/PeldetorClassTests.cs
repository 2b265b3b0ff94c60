using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ElleZo;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace ElleZo.Tests
{
    // No key is made here: every job stands behind the key check, so each is called with a
    // wrong key and must refuse it before touching the PDF or writing output. The generation
    // itself is called as it follows a passed check, and the images it has the generator write
    // are read back.
    public class PeldetorClassTests : IDisposable
    {
        private const string Refused = "1Key is not correct, it should be modified !";
        private const string WrongKey = "S0,O001,B0001,P000-255,E0000/00/00;0123456789ABCDEF";
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ellezo-" + Guid.NewGuid().ToString("N"));

        public PeldetorClassTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        private string MakePdf(int pages)
        {
            string path = Path.Combine(dir, "book.pdf");
            var doc = new Document(PageSize.A6);
            using (var fs = new FileStream(path, FileMode.Create))
            {
                PdfWriter.GetInstance(doc, fs);
                doc.Open();
                for (int i = 0; i < pages; i++) { if (i > 0) doc.NewPage(); doc.Add(new Paragraph("page " + i)); }
                doc.Close();
            }
            return path;
        }

        [Fact]
        public void PdfPageCountReadsThePdfAndFailsOnANonPdf()
        {
            var p = new PeldetorClass();
            Assert.Equal(3, p.GetPDFPageNumber(MakePdf(3)));
            string bad = Path.Combine(dir, "bad.pdf");
            File.WriteAllText(bad, "not a pdf");
            Assert.ThrowsAny<Exception>(() => p.GetPDFPageNumber(bad));
        }

        [Fact]
        public void EveryKeyCheckRefusesAWrongKey()
        {
            var p = new PeldetorClass();
            Assert.Equal(Refused, p.PeldetorKeyCheck(WrongKey));
            Assert.Equal(Refused, p.PeldetorKeyCheck(WrongKey, 1));
            Assert.Equal(Refused, p.PeldetorKeyCheck_OID4(WrongKey));
            Assert.Equal(Refused, p.PeldetorKeyCheck_OID4(WrongKey, 99));
            Assert.Equal(Refused, p.ElementKeyCheck_OID4(WrongKey));
            // A key without its check part is not a key at all.
            Assert.Throws<IndexOutOfRangeException>(() => p.PeldetorKeyCheck_OID4("S0,O001,B0001,P000-255,E0000/00/00"));
        }

        [Fact]
        public void EveryGenerateJobRefusesAWrongKeyAndWritesNothing()
        {
            string pdf = MakePdf(2);
            var p = new PeldetorClass();
            Assert.True(p.PeldetorInitialize());
            int[] types = { 0, 1, 2, 0 }, dpis = { 0, 1, 0, 1 };
            bool[] kinds = { true, true, true, true };
            var area = new[] { new uint[] { 10, 0 }, new uint[] { 10, 0 } };
            string[] results =
            {
                p.GeneratePeldetorCode(WrongKey, pdf, 0, 1, true, true, true),
                p.GeneratePeldetorCode(WrongKey, pdf, 0, 1, true, true, true, true),
                p.GeneratePeldetorCode_OID4(WrongKey, pdf, 0, types, kinds, dpis),
                p.GeneratePeldetorBigAreaCode_OID4(WrongKey, dir, 0, types, kinds, dpis, 100, 50),
                p.GeneratePeldetorCodeByArea(WrongKey, pdf, 0, 1, true, true, true, true, area, area, area, area),
                p.GeneratePeldetorCodeByArea_OID4(WrongKey, pdf, 0, types, dpis, true, true, true, true, area, area, area, area),
                p.GeneratePeldetorCodeByArea_OID4(WrongKey, WrongKey, pdf, 0, 0, types, dpis, true, true, true, true, area, area, area, area, area),
                p.GeneratePositionCodeByArea_OID4(WrongKey, pdf, 0, types, dpis, true, true, true, true, area, area, area, area),
                p.GenerateElementCodeByArea_OID4(WrongKey, pdf, 0, types, dpis, true, true, true, true, area, area, area, area),
                p.GeneratePeldetorCodeForTForm(WrongKey, pdf, 0, 1, true),
            };
            p.PeldetorUninitialize();
            Assert.All(results, r => Assert.Equal(Refused, r));
            Assert.Equal(new[] { pdf }, Directory.GetFileSystemEntries(dir));
        }

        // The state a passed PeldetorKeyCheck_OID4 leaves for the key text
        // "S0,O001,B0002,P000-255,E0000/00/00", and a passed ElementKeyCheck_OID4 for
        // "SA01,SB002,SC003,SD004,I00000-00099".
        private static PeldetorClass BehindTheKeyCheck()
        {
            var p = new PeldetorClass();
            object[] passed = { "gsSID", "0", "gsOID", "001", "gsBID", "0002", "gsPID1", "000", "gsPID2", "255",
                "gSID", 0, "gOID", 1, "gBID", 2, "gSAID", 1, "gSBID", 2, "gSCID", 3, "gSDID", 4, "gINID1", 0, "gINID2", 99 };
            for (int i = 0; i < passed.Length; i += 2)
                typeof(PeldetorClass).GetField((string)passed[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(p, passed[i + 1]);
            return p;
        }

        private static readonly int[] PointTypes = { 0, 1, 2, 0 }, Dpis = { 0, 1, 0, 1 };
        private static readonly bool[] AllKinds = { true, true, true, true };
        // One 100 x 50 area at (10, 20) on each of two pages; a zero size ends a page's list.
        private static readonly uint[][] X = Area(10), Y = Area(20), W = Area(100), H = Area(50);
        private static uint[][] Area(uint v) => new[] { new uint[] { v, 0 }, new uint[] { v, 0 } };

        // The files a job left in one output folder.
        private string[] Made(string folder) =>
            Directory.GetFiles(Path.Combine(dir, folder)).Select(Path.GetFileName).OrderBy(f => f).ToArray();

        // The dots of a vector output: the squares filled on its page.
        private string Dots(string folder, string file)
        {
            var reader = new PdfReader(Path.Combine(dir, folder, file));
            string content = Encoding.ASCII.GetString(reader.GetPageContent(1));
            Assert.True(Regex.Matches(content, " re\n").Count > 10, file + " holds no dot code");
            return content;
        }

        [Fact]
        public void PeldetorCodeWritesEachPageUnderItsPageIdInEachKind()
        {
            Assert.Equal("0Generate Peldetor code completely",
                BehindTheKeyCheck().GeneratePeldetorCode_KeyPassed("S0,O001,B0002,P000-255,E0000/00/00", MakePdf(2), 3, 1, true, true, true));

            Assert.Equal(new[] { "book_VI_0(Tmx3B00P003).pdf", "book_VI_1(Tmx3B00P004).pdf" }, Made("Vector Images"));
            Assert.Equal(new[] { "book_0(Tmx3B00P003).pdf", "book_1(Tmx3B00P004).pdf" }, Made("Bg with Vector Images"));
            Assert.Equal(2, Made("Bg without Vector Images").Length);
            Assert.NotEqual(Dots("Vector Images", "book_VI_0(Tmx3B00P003).pdf"), Dots("Vector Images", "book_VI_1(Tmx3B00P004).pdf"));
        }

        [Fact]
        public void PeldetorCodeWithBackgroundImagesAddsThatKind()
        {
            BehindTheKeyCheck().GeneratePeldetorCode_KeyPassed("S0,O001,B0002,P000-255,E0000/00/00", MakePdf(1), 7, 0, false, false, false, true);

            Assert.Equal(new[] { "book_BGI_0(TmxS0O001B0002P007).pdf" }, Made("Bg with Images"));
            Assert.False(Directory.Exists(Path.Combine(dir, "Vector Images")));
        }

        [Fact]
        public void Oid4CodeNamesPointTypeAndDpiPerKind()
        {
            var p = BehindTheKeyCheck();
            Assert.StartsWith("1Start page ID must be located between 000 ~ 255", p.GeneratePeldetorCode_OID4_KeyPassed("k", MakePdf(2), 300, PointTypes, AllKinds, Dpis));
            Assert.Equal("1Not enough code page for this PDF to generate !", p.GeneratePeldetorCode_OID4_KeyPassed("k", MakePdf(2), 255, PointTypes, AllKinds, Dpis));

            p.GeneratePeldetorCode_OID4_KeyPassed("k", MakePdf(2), 3, PointTypes, AllKinds, Dpis);
            Assert.Equal(new[] { "book_VI_0(Tmx3S0O001B0002P003D1200).pdf", "book_VI_1(Tmx3S0O001B0002P004D1200).pdf" }, Made("Vector Images"));
            Assert.Equal(new[] { "book_BGI_0(Tmx2S0O001B0002P003D1200).pdf", "book_BGI_1(Tmx2S0O001B0002P004D1200).pdf" }, Made("Bg with Images"));
            Assert.Equal(new[] { "book_WOVI_0(Tmx4S0O001B0002P003D600).pdf", "book_WOVI_1(Tmx4S0O001B0002P004D600).pdf" }, Made("Bg without Vector Images"));
            Dots("Vector Images", "book_VI_0(Tmx3S0O001B0002P003D1200).pdf");
        }

        [Fact]
        public void BigAreaCodeCoversTheGivenSize()
        {
            string result = BehindTheKeyCheck().GeneratePeldetorBigAreaCode_OID4_KeyPassed("k", dir, 3, PointTypes, AllKinds, Dpis, 100, 50);

            Assert.StartsWith("0Generate Peldetor code completely", result);
            Assert.Equal(new[] { "BA_VI_0(Tmx3S0O001B0002P003D1200W10H5).pdf" }, Made("BA Vector Images"));
            var page = new PdfReader(Path.Combine(dir, "BA Vector Images", "BA_VI_0(Tmx3S0O001B0002P003D1200W10H5).pdf")).GetPageSize(1);
            Assert.Equal(100 / 25.4 * 72, page.Width, 0);
            Assert.Equal(50 / 25.4 * 72, page.Height, 0);
            Dots("BA Vector Images", "BA_VI_0(Tmx3S0O001B0002P003D1200W10H5).pdf");
        }

        [Fact]
        public void CodeByAreaCodesOnlyTheAreas()
        {
            BehindTheKeyCheck().GeneratePeldetorCodeByArea_KeyPassed("k", MakePdf(2), 3, 1, true, true, true, true, X, Y, W, H);

            Assert.Equal(new[] { "book_VI_0(TmxS0O001B0002P003).pdf", "book_VI_1(TmxS0O001B0002P004).pdf" }, Made("Vector Images"));
            // The whole-page code of the plain job holds far more dots than one small area.
            int dots = Regex.Matches(Dots("Vector Images", "book_VI_0(TmxS0O001B0002P003).pdf"), " re\n").Count;
            Assert.InRange(dots, 11, 500);
        }

        [Fact]
        public void PositionAndElementCodeByAreaKeepsToTheElementRange()
        {
            var p = BehindTheKeyCheck();
            Assert.Equal("1Start page ID must be located between 0 ~ 99",
                p.GeneratePeldetorCodeByArea_OID4_KeyPassed("k", "k", MakePdf(2), 3, 100, PointTypes, Dpis, true, true, true, true, X, Y, W, H, X));

            p.GeneratePeldetorCodeByArea_OID4_KeyPassed("k", "k", MakePdf(2), 3, 5, PointTypes, Dpis, true, true, true, true, X, Y, W, H, X);
            Assert.Equal(new[] { "book_VI_0(Tmx3S0O001B0002P003D1200).pdf", "book_VI_1(Tmx3S0O001B0002P004D1200).pdf" }, Made("Vector Images"));
            Dots("Vector Images", "book_VI_1(Tmx3S0O001B0002P004D1200).pdf");
        }

        [Fact]
        public void PositionCodeByAreaWritesEachKind()
        {
            BehindTheKeyCheck().GeneratePositionCodeByArea_OID4_KeyPassed("k", MakePdf(2), 3, PointTypes, Dpis, true, true, true, true, X, Y, W, H);

            Assert.Equal(new[] { "book_VI_0(Tmx3S0O001B0002P003D1200).pdf", "book_VI_1(Tmx3S0O001B0002P004D1200).pdf" }, Made("Vector Images"));
            Assert.Equal(2, Made("Bg without Vector Images").Length);
            Dots("Vector Images", "book_VI_0(Tmx3S0O001B0002P003D1200).pdf");
        }

        [Fact]
        public void ElementCodeByAreaNamesTheElementIds()
        {
            var p = BehindTheKeyCheck();
            Assert.Equal("1Not enough code page for this PDF to generate !",
                p.GenerateElementCodeByArea_OID4_KeyPassed("k", MakePdf(2), 99, PointTypes, Dpis, true, true, true, true, X, Y, W, H));

            p.GenerateElementCodeByArea_OID4_KeyPassed("k", MakePdf(2), 5, PointTypes, Dpis, true, true, true, true, X, Y, W, H);
            Assert.Equal(new[] { "book_VI_0(Tmx3SA1SB2SC3SD4D1200).pdf", "book_VI_1(Tmx3SA1SB2SC3SD4D1200).pdf" }, Made("Vector Images"));
            Dots("Vector Images", "book_VI_0(Tmx3SA1SB2SC3SD4D1200).pdf");
        }

        [Fact]
        public void ElementCodeByAreaCodesEachAreaWithItsOwnIndex()
        {
            BehindTheKeyCheck().GenerateElementCodeByArea_OID4_KeyPassed("k", MakePdf(2), 5, PointTypes, Dpis, false, true, false, false, X, Y, W, H);

            // the same area on both pages, coded with elements 5 and 6
            Assert.NotEqual(Dots("Vector Images", "book_VI_0(Tmx3SA1SB2SC3SD4D1200).pdf"), Dots("Vector Images", "book_VI_1(Tmx3SA1SB2SC3SD4D1200).pdf"));
        }

        [Fact]
        public void TFormCodeWritesOnlyBackgroundWithImages()
        {
            BehindTheKeyCheck().GeneratePeldetorCodeForTForm_KeyPassed("S0,O001,B0002,P000-255,E0000/00/00", MakePdf(2), 3, 1, true);

            Assert.Equal(new[] { "book_BGI_0(TmxS0O001B0002P003).pdf", "book_BGI_1(TmxS0O001B0002P004).pdf" }, Made("Bg with Images"));
            Assert.False(Directory.Exists(Path.Combine(dir, "Vector Images")));
        }
    }
}
