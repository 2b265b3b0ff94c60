using System;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using nifty;
using Xunit;

namespace nifty.Tests
{
    public class PdfAndDateTests
    {
        [Fact]
        public void ShiftLogPrintsTitleAndAtMostAHundredParagraphs()
        {
            string file = Path.Combine(Path.GetTempPath(), "shiftlog-" + Guid.NewGuid().ToString("N") + ".pdf");
            pdf.shiftlogpath = file;
            var p = new pdf();
            p.addtitle("Night shift");
            p.addparagraph("");
            for (int i = 0; i <= 100; i++) p.addparagraph("entry " + i);
            p.print();
            var reader = new PdfReader(file);
            var text = new StringBuilder();
            for (int i = 1; i <= reader.NumberOfPages; i++) text.Append(Encoding.GetEncoding(1252).GetString(reader.GetPageContent(i)));
            reader.Close();
            File.Delete(file);
            string s = text.ToString();
            Assert.Contains("(Night shift)", s);
            Assert.Contains("(entry 0)", s);
            Assert.Contains("(entry 99)", s);
            Assert.DoesNotContain("(entry 100)", s);
        }

        [Fact]
        public void DatesConvertAndBadInputFallsBack()
        {
            var d = new niftydate();
            Assert.Equal(new DateTime(2024, 3, 5), d.stringtodate("20240305"));
            Assert.True((DateTime.Now - d.stringtodate("2024-03-05")).TotalMinutes < 1);
            Assert.Equal("2024-03-05 14:30:00", d.datetimetomysql("2024-03-05 14:30"));
            Assert.Equal("", d.datetimetomysql("not a date"));
            Assert.Equal("2024-03-05", d.datetomysql(new DateTime(2024, 3, 5, 23, 59, 0)));
        }
    }
}
