// One short example per library: `Examples.exe <part>` calls that part as a caller would and prints
// what it gives back. 006 has none: it wraps native GStreamer libraries that aren't here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CalreRa;
using CheckPoint;
using DraneNia;
using ElleZo;
using nifty;
using Parameters;
using Seldavik.Evidas.Utils;
using Seldavik.Evidas.Utils.Extensions;
using Teigha.DatabaseServices;
using TQLComm;
using UniversalDataRouter.Plugin.Interface.Entities.Data;
using UniversalDataRouter.Plugin.Interface.Entities.Problems;
using UniversalDataRouter.Plugin.Interface.Interfaces;
using Util;
using VisioForge.Controls.UI;
using VisioForge.Core.Custom.Licensing;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.Sources;
using Form = System.Windows.Forms.Form;
using VideoCapture = VisioForge.Controls.UI.WinForms.VideoCapture;

namespace Examples
{
    static class Program
    {
        static int Main(string[] args)
        {
            var examples = new Dictionary<string, Action<string[]>>
            {
                { "001", Stroke }, { "009", Files }, { "015", Licensing }, { "016", Compare }, { "018", DotCode },
                { "023", Database }, { "024", IniConfig }, { "025", PluginData }, { "027", Pen }, { "029", Tabs },
                { "030", LineWeights }, { "033", Dpi }, { "034", ScreenCapture },
            };
            if (args.Length == 0 || !examples.ContainsKey(args[0]))
            {
                Console.Error.WriteLine("usage: Examples.exe <" + string.Join("|", examples.Keys) + "> [arguments]");
                return 1;
            }
            examples[args[0]](args);
            return 0;
        }

        static string NewFolder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        // A stroke with a spike at its fourth point: the check smooths it out.
        static void Stroke(string[] args)
        {
            var check = new Check();
            var stroke = new List<Dot>();
            var effect = new List<Dot>();
            int[] ys = { 0, 0, 0, 3, 0, 0, 0, 0 };
            for (int i = 0; i < ys.Length; i++)
            {
                var dot = new Dot { x = 2 * i, y = ys[i], force = 100, type = i == ys.Length - 1 ? DotType.最后一个点 : DotType.中间点 };
                foreach (var d in check.CheckDot(dot, ref stroke, ref effect))
                    Console.WriteLine("dot out: ({0},{1}) {2}", d.x, d.y, d.type);
            }
        }

        static void Files(string[] args)
        {
            string dir = NewFolder("util");
            Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
            File.WriteAllText(Path.Combine(dir, "src", "sub", "a.txt"), "hello");
            var zip = new ZipCompress();
            Console.WriteLine("zip: {0}, unzip: {1}", zip.ZipFile(Path.Combine(dir, "src"), Path.Combine(dir, "src.zip")), zip.UnZip(Path.Combine(dir, "src.zip"), dir));
            Console.WriteLine("unzipped sub/a.txt: " + File.ReadAllText(Path.Combine(dir, "sub", "a.txt")));
            Console.WriteLine("pack: {0}", new FilePackTool().Pack(Path.Combine(dir, "sub"), Path.Combine(dir, "sub.pak")));
            Console.WriteLine("md5(hello): " + MD5EncryptSimple.md5("hello"));
            string userId = "", nickname = "", message = "";
            bool ok = XmlPaser.ParsLoginResponse("<root><status code=\"301\">ok</status><user_id>7</user_id><md5_user_id>x</md5_user_id><nickname>Ada</nickname></root>", ref userId, ref nickname, ref message);
            Console.WriteLine("login reply: {0} user {1} ({2})", ok, userId, nickname);
            var ini = new IniFile(Path.Combine(dir, "app.ini"));
            ini.Write("General", "Name", "Ada");
            Console.WriteLine("ini General/Name: " + ini.Read("General", "Name"));
        }

        // `015 [licence file]`: without a file there is no certificate to check.
        static void Licensing(string[] args)
        {
            var manager = new VisioForge.Core.Custom.Licensing.LicenseManager();
            if (args.Length > 1)
                manager.SetCertificateAsync(File.ReadAllBytes(args[1])).Wait();
            var result = manager.Validate("VideoCapture");
            Console.WriteLine("machine: " + HardwareFingerprint.Generate());
            Console.WriteLine("licence: {0} ({1})", result.Status, result.Message);
        }

        class Settings
        {
            public string Name { get; set; }
            public double Gain { get; set; }
        }

        static void Compare(string[] args)
        {
            var before = new Settings { Name = "mic", Gain = 0.1 + 0.2 };
            Console.WriteLine("changed: " + ComparisonHelper.HasChangesOnPublicMembers(before, new Settings { Name = "mic", Gain = 0.3 }));
            Console.WriteLine("0.1 + 0.2 equal to 0.3: " + before.Gain.IsEqualTo(0.3));
        }

        // `018 [key [file.pdf]]`: the generation runs only behind a passed key check.
        static void DotCode(string[] args)
        {
            string pdf = args.Length > 2 ? args[2] : Path.Combine(NewFolder("ellezo"), "book.pdf");
            if (args.Length <= 2)
            {
                var doc = new iTextSharp.text.Document(iTextSharp.text.PageSize.A6);
                iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new FileStream(pdf, FileMode.Create));
                doc.Open();
                doc.Add(new iTextSharp.text.Paragraph("page 1"));
                doc.Close();
            }
            var generator = new PeldetorClass();
            generator.PeldetorInitialize();
            Console.WriteLine("{0}: {1} page(s)", pdf, generator.GetPDFPageNumber(pdf));
            string key = args.Length > 1 ? args[1] : "S0,O001,B0002,P000-255,E0000/00/00;NOKEY";
            Console.WriteLine(generator.GeneratePeldetorCode_OID4(key, pdf, 0, new[] { 0, 0, 0, 0 }, new[] { true, true, true, true }, new[] { 0, 1, 0, 1 }));
            generator.PeldetorUninitialize();
        }

        // `023 [smtp port]`: MariaDB's niftytest on 127.0.0.1, mail to the SMTP server on 127.0.0.1.
        static void Database(string[] args)
        {
            var db = new Dbase();
            db.setconnector("127.0.0.1", "3306", "nifty", "nifty", "niftytest");
            db.droptable("example");
            db.createtable("example", "id INT AUTO_INCREMENT PRIMARY KEY, name TEXT, shift DATE");
            db.dbbuilderclear();
            db.dbinsertbuilder("name", "TEXT", "Ada");
            db.dbinsertbuilder("shift", "S", new niftydate().datetomysql(new DateTime(2024, 5, 1, 6, 0, 0)));
            object id = db.doinsertdb("example");
            Console.WriteLine("row {0}: {1}", id, db.getrowsfromdb("example", "id▌" + id, "", "1", "name█shift"));

            nifty.pdf.shiftlogpath = Path.Combine(NewFolder("nifty"), "shiftlog.pdf");
            var log = new nifty.pdf();
            log.addtitle("Shift log");
            log.addparagraph("Ada started the early shift.");
            log.print();
            Console.WriteLine("shift log: {0} ({1} bytes)", nifty.pdf.shiftlogpath, new FileInfo(nifty.pdf.shiftlogpath).Length);

            email.smtphost = "127.0.0.1";
            email.smtpport = args.Length > 1 ? int.Parse(args[1]) : 25;
            email.smtpssl = false;
            new email().sendmail("reports@mailhost.example", "ada@example.org", "ada@example.org", "Shift log", "Attached.", false, nifty.pdf.shiftlogpath);
            Console.WriteLine("mail handed to 127.0.0.1:{0}", email.smtpport);
        }

        // Config.ini stands beside the program, as the library expects.
        static void IniConfig(string[] args)
        {
            string ini = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Parameters.Constants.CONFIG_FILE_NAME);
            if (!File.Exists(ini))
                File.WriteAllText(ini, "");
            Config.Instance.Write("General", "HelpFile", "help.chm");
            Console.WriteLine("General/HelpFile: " + Config.Instance.Read("General", "HelpFile"));
        }

        class Daq : IPlugin
        {
            public string Name => "Daq";
        }

        static void PluginData(string[] args)
        {
            var sample = new Measurement(2) { Timestamp = new NtpTimeStamp((uint)(DateTime.UtcNow - new DateTime(1900, 1, 1)).TotalSeconds, 0) };
            sample.ChannelValues[0] = 1.5;
            Console.WriteLine("measurement at NTP {0}: {1}", sample.Timestamp.Seconds, string.Join(", ", sample.ChannelValues));
            IPluginProblem problem = new PluginFatalProblem(new Daq(), "device lost", new TimeoutException());
            Console.WriteLine("problem from {0}: {1}", problem.PluginUniqueId, problem.Message);
        }

        [DllImport("RobotUsbWrapper.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int RobotStub_Plug(ushort vendor, ushort product, string name, int type);

        // The driver stand-in has no pen until one is plugged in; the pen then echoes the points put in.
        static void Pen(string[] args)
        {
            RobotStub_Plug(0x1234, 0x5678, "P1 pen", (int)eDeviceType.TelmeVex_P1);
            var pen = telmevexController.GetInstance();
            ushort pid = 0, vid = 0;
            string name = "";
            var type = eDeviceType.Error;
            pen._GetAvailableDevice(0, ref pid, ref vid, ref name, ref type);
            Console.WriteLine("{0} device(s); first: {1} {2:X4}:{3:X4} {4}", pen._GetDeviceCount(), name, vid, pid, type);
            var got = new ManualResetEvent(false);
            pen.returnP1PointDataEvt += (s, x, y, p) => { Console.WriteLine("point: status {0} at ({1},{2}) pressure {3}", s, x, y, p); got.Set(); };
            pen._ConnectInitialize(type, IntPtr.Zero);
            Console.WriteLine("open: {0}, connected: {1}", pen._ConnectOpen(), pen._IsConnected());
            pen.setCanvasSize(1920, 1080);
            Console.WriteLine("canvas: {0}x{1}", pen.getWidth(), pen.getHeight());
            var point = new PEN_INFO { nStatus = 0x11, nX = 300, nY = 400, nPress = 500 };
            pen._in(ref point);
            got.WaitOne(2000);
            pen._ConnectDispose();
        }

        static void Tabs(string[] args)
        {
            var tab = new CustomTab(100, 20, "Songs");
            tab.AddTitle("de", "Lieder");
            tab.ChangeLanguage("de");
            tab.Selected = true;
            var title = tab.Body.Controls[0];
            Console.WriteLine("tab '{0}' {1}x{2}, bold {3}", title.Text, tab.Body.Width, tab.Body.Height, title.Font.Bold);
        }

        static void LineWeights(string[] args)
        {
            var converter = TypeDescriptor.GetConverter(typeof(LineWeight));
            Console.WriteLine("LineWeight025 shows as " + converter.ConvertTo(null, CultureInfo.InvariantCulture, LineWeight.LineWeight025, typeof(string)));
            Console.WriteLine("\"2.11 mm\" reads as " + converter.ConvertFrom(null, CultureInfo.InvariantCulture, "2.11 mm"));
        }

        static void Dpi(string[] args)
        {
            Console.WriteLine("video tutorials: " + HelpLinks.VideoTutorials);
            System.Windows.Forms.Screen.PrimaryScreen.GetDpi(DpiType.Effective, out uint dpiX, out uint dpiY);
            Console.WriteLine("primary screen: {0}x{1} dpi", dpiX, dpiY);
        }

        // 034's capture control on a form at the screen's top-left corner: that 320x240 of the screen to an AVI file
        // for two seconds.
        static void ScreenCapture(string[] args)
        {
            string file = args.Length > 1 ? args[1] : Path.Combine(NewFolder("capture"), "screen.avi");
            var form = new Form { Text = "Screen capture", StartPosition = System.Windows.Forms.FormStartPosition.Manual, Left = 0, Top = 0, Width = 400, Height = 300 };
            var capture = new VideoCapture { Dock = System.Windows.Forms.DockStyle.Fill, BackColor = System.Drawing.Color.SteelBlue };
            form.Controls.Add(capture);
            form.Show();
            capture.OnError += (sender, e) => Console.WriteLine("error: " + e.Message.Trim());
            capture.Mode = VFVideoCaptureMode.ScreenCapture;
            capture.Audio_PlayAudio = false;

            // The settings the control doesn't forward are the core's.
            var core = capture.GetCore();
            core.Screen_Capture_Source = new ScreenCaptureSourceSettings { Right = 320, Bottom = 240, FrameRate = 10 };
            core.Output_Format = new VFAVIOutput();
            core.Output_Filename = file;
            core.Audio_RecordAudio = false;

            capture.Start();
            Console.WriteLine("capturing: " + (core.Status == VFVideoCaptureStatus.Work));
            for (var until = DateTime.Now.AddSeconds(2); DateTime.Now < until; Thread.Sleep(10))
            {
                System.Windows.Forms.Application.DoEvents();
            }

            capture.Stop();
            byte[] avi = File.ReadAllBytes(file);
            int avih = System.Text.Encoding.ASCII.GetString(avi).IndexOf("avih", StringComparison.Ordinal) + 8;
            Console.WriteLine("stopped: {0}; {1}: {2} bytes, {3} frames of {4}x{5}", core.Status == VFVideoCaptureStatus.Free, file, avi.Length, BitConverter.ToInt32(avi, avih + 16), BitConverter.ToInt32(avi, avih + 32), BitConverter.ToInt32(avi, avih + 36));

            // The last frame's middle pixel (a bottom-up RGB24 frame ends the movi list, before the index).
            int middle = System.Text.Encoding.ASCII.GetString(avi).LastIndexOf("idx1", StringComparison.Ordinal) - (120 * 960) - (160 * 3);
            Console.WriteLine("last frame's middle: R{0} G{1} B{2} (the control's colour: {3})", avi[middle + 2], avi[middle + 1], avi[middle], capture.BackColor);
            form.Dispose();
        }
    }
}
