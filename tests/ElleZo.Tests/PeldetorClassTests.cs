using System;
using System.IO;
using ElleZo;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Xunit;

namespace ElleZo.Tests
{
    // No key is made here: every job stands behind the key check, so each is called with a
    // wrong key and must refuse it before touching the PDF or writing output.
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
    }
}
