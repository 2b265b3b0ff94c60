/*
 * Collects a title and text paragraphs in memory and writes them as a PDF to the file at
 * shiftlogpath. Callers use addtitle and addparagraph, then print, which builds the document with
 * iTextSharp.
 */
using iTextSharp.text.pdf;
using iTextSharp.text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.IO;

namespace nifty
{
    public class pdf
    {
        /// <summary>
        /// Where print() writes the shift log; the original fixed path is the default.
        /// </summary>
        public static string shiftlogpath { get; set; } = "C:\\inetpub\\wwwroot\\shiftlog.pdf";

        private string title;
        /// <summary>
        /// Holds 1001 slots, all null at first. The VB string compare treats null as empty, so a
        /// null slot counts as free.
        /// </summary>
        private string[] paragraphs;

        public pdf()
        {
            this.paragraphs = new string[1001];
        }

        public void addtitle(string mytitle)
        {
            this.title = mytitle;
        }

        /// <summary>
        /// Stores the text in the first empty slot among 0 to 999. After two adds, the next one
        /// goes to slot 2. When all slots are full, the text is dropped silently. Adding an empty
        /// string fills no slot, so print stops there.
        /// </summary>
        public void addparagraph(object newparagraph)
        {
            int index = 0;
            do
            {
                if (Operators.CompareString(this.paragraphs[index], "", false) == 0)
                {
                    this.paragraphs[index] = Conversions.ToString(newparagraph);
                    break;
                }
                checked { ++index; }
            }
            while (index <= 999);
        }

        public void print()
        {
            Document document = new Document();
            // FileMode.Create replaces any existing file at that path.
            PdfWriter.GetInstance(document, (Stream)new FileStream(shiftlogpath, FileMode.Create, FileAccess.ReadWrite));
            document.Open();
            BaseFont bf = BaseFont.CreateFont("Times-Roman", "Cp1252", false);
            iTextSharp.text.Font font1 = new iTextSharp.text.Font(bf, 18f, 0);
            iTextSharp.text.Font font2 = new iTextSharp.text.Font(bf, 12f, 0);
            iTextSharp.text.Paragraph titleParagraph = new iTextSharp.text.Paragraph(new Chunk(this.title, font1))
            {
                Alignment = 1
            };
            document.Add((IElement)titleParagraph);
            // Puts a blank line between the centred title and the body.
            document.Add((IElement)new iTextSharp.text.Paragraph("\r\n"));
            int index = 0;
            // Stops at the first empty slot and never writes more than 100 paragraphs, indexes 0
            // to 99.
            do
            {
                if (Operators.CompareString(this.paragraphs[index], "", false) != 0)
                    document.Add((IElement)new iTextSharp.text.Paragraph(new Chunk(this.paragraphs[index] + "\r\n\r\n", font2)));
                else
                    break;
                checked { ++index; }
            }
            while (index <= 99);
            // Closing the document finishes and writes out the PDF.
            document.Close();
        }
    }
}
