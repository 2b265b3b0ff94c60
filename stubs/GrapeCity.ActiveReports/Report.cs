// Stand-in for GrapeCity ActiveReports' SectionReport and its section model: the program's reports
// build their pages by hand in ReportStart, so Run raises the report events around that.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports
{
    public class PageMargins
    {
        public float Left { get; set; } = 1f;
        public float Top { get; set; } = 1f;
        public float Right { get; set; } = 1f;
        public float Bottom { get; set; } = 1f;
    }

    public class PageSettings
    {
        public float PaperHeight { get; set; } = 11f;
        public float PaperWidth { get; set; } = 8.5f;
        public PageMargins Margins { get; } = new PageMargins();
        public System.Drawing.Printing.Margins PrinterMargins { get; set; }
        public int Orientation { get; set; }
        public System.Drawing.Printing.PaperKind PaperKind { get; set; } = System.Drawing.Printing.PaperKind.Letter;
        public string PaperName { get; set; }
        public bool Gutter { get; set; }
        public bool DefaultPaperSize { get; set; } = true;
        public bool DefaultPaperSource { get; set; } = true;
    }

    public class ReportInfo { public string Title { get; set; } public string Author { get; set; } }

    public class SectionCollection : Collection<SectionReportModel.Section>
    {
        public SectionReportModel.Section this[string name] { get { foreach (var s in this) if (s.Name == name) return s; return null; } }
    }

    public class SectionReport : Component, ISupportInitialize
    {
        private SectionDocument document = new SectionDocument();
        private string name = "";
        public SectionReport() { }
        public virtual string Name { get { return name; } set { name = value ?? ""; document.Name = name; } }
        public SectionDocument Document { get { return document; } }
        public PageSettings PageSettings { get; } = new PageSettings();
        public SectionCollection Sections { get; } = new SectionCollection();
        public List<DDCssLib.StyleSheetRule> StyleSheet { get; } = new List<DDCssLib.StyleSheetRule>();
        public bool MasterReport { get; set; }
        public float PrintWidth { get; set; } = 6.5f;
        public object DataSource { get; set; }
        public string DataMember { get; set; }
        public ReportInfo Document_Info { get; } = new ReportInfo();
        public event EventHandler ReportStart;
        public event EventHandler ReportEnd;
        public event EventHandler DataInitialize;
        public event FetchEventHandler FetchData;
        public event EventHandler PageStart;
        public event EventHandler PageEnd;
        public event EventHandler NoData;

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        public void Run() { Run(false); }
        /// <summary>Raises ReportStart (where the pages are drawn), lays out the sections and raises ReportEnd; the pages stay in Document.</summary>
        public void Run(bool syncDocument)
        {
            document.Name = Name;
            OnReportStart();
            ReportStart?.Invoke(this, EventArgs.Empty);
            DataInitialize?.Invoke(this, EventArgs.Empty);
            if (FetchData != null)
            {
                var e = new FetchEventArgs();
                while (!e.EOF) { FetchData(this, e); if (e.EOF) break; }
            }
            // The report's own sections are laid out after that, on a page of their own (the reports that draw
            // their pages by hand drop it again at ReportEnd).
            if (Sections.Count > 0) document.Pages.Add(new Document.Section.Page());
            ReportEnd?.Invoke(this, EventArgs.Empty);
        }
        protected virtual void OnReportStart() { }
        /// <summary>Drops the pages of the last run, so Run builds a fresh document.</summary>
        public void Restart() { document = new SectionDocument { Name = Name }; }
        public void Stop() { }
    }

    public class FetchEventArgs : EventArgs { public bool EOF { get; set; } = true; }
    public delegate void FetchEventHandler(object sender, FetchEventArgs eArgs);
}

namespace GrapeCity.ActiveReports.SectionReportModel
{
    public abstract class Section : Component
    {
        public string Name { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;
        public Color BackColor { get; set; }
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public List<object> Controls { get; } = new List<object>();
        public event EventHandler Format;
        public event EventHandler BeforePrint;
        public event EventHandler AfterPrint;
    }
    public class PageHeader : Section { }
    public class PageFooter : Section { }
    public class ReportHeader : Section { }
    public class ReportFooter : Section { }
    public class GroupHeader : Section { public string DataField { get; set; } }
    public class GroupFooter : Section { }
    public class Detail : Section
    {
        public float ColumnSpacing { get; set; }
        public int ColumnCount { get; set; } = 1;
        public bool KeepTogether { get; set; }
    }
}

namespace DDCssLib
{
    /// <summary>A named style of the report's style sheet (kept, not applied: pages are drawn by hand).</summary>
    public class StyleSheetRule
    {
        public StyleSheetRule(string css, string name) : this(css, name, null) { }
        public StyleSheetRule(string css, string name, string parent) { Css = css; Name = name; Parent = parent; }
        public string Css { get; private set; }
        public string Name { get; private set; }
        public string Parent { get; private set; }
    }
}
