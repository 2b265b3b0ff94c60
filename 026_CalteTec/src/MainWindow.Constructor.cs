/*
 * Sets up the window's starting state and releases its designer components on disposal. The
 * constructor subscribes the form's load and drag-and-drop handlers, gives every call, audio,
 * video, recording and network field a starting value, and only then builds the controls. Dispose
 * frees the designer container before handing off to the base form.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CalteTec
{
    public partial class MainWindow : Form
    {
        public MainWindow()
        {
            Load += Form1_Load;
            DragDrop += Form1_DragDrop;
            DragEnter += Form1_DragEnter;
            caller = 1;
            called = 2;
            Iamcaller = false;
            m_pWaveIn = null;
            m_pWaveOut = null;
            recordwave = null;
            answered = false;
            cameraon = false;
            micstarted = false;
            camstarted = false;
            statustimeout = 0;
            callsatus = 0;
            laststatus = 0;
            // The callback ignores its state argument and only calls getvidoeframe; it is stored
            // here, not started.
            timerDelegate = new System.Threading.TimerCallback(delegate (object a0) { getvidoeframe(); });
            destFolder = @"C:\test\";
            MControl = new System.Net.Sockets.UdpClient();
            lendPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
            servicetype = 3;
            closing = false;
            micoff = false;
            nullbyte = new byte[640];
            frameCount = 0;
            videorecording = false;
            showscreen = false;
            recording = false;
            recordbuffer = new byte[1];
            autoanswer = false;
            buffersize = 860;
            samplepersec = 8000;
            mp3server = "192.168.0.15";
            mp3count = 2000;
            gettingmp3 = false;
            // New arrays start zero-filled; 100001 slots make indexes 0 through 100000 valid.
            mp3Slots = new int[100001];
            // Called last, so designer-generated code runs after every field above already has its
            // value.
            InitializeComponent();
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The finally block makes base.Dispose run even if components.Dispose throws.
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
