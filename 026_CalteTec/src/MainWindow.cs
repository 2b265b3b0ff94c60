using BrightIdeasSoftware;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using JCS;
using LumiSoft.Media.Wave;
using LumiSoft.Net;
using Mono.Data.Sqlite;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using BravoTro;
using SpeexWrapper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Net.Mime;
using System.Net.Sockets;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Threading;
using System.Windows.Forms;

namespace CalteTec
{
    [DesignerGenerated]
    public partial class MainWindow : Form
    {
        private IContainer components;

        /// <summary>
        /// The attribute names the property through which this field is meant to be read and set;
        /// reading or assigning the field directly skips whatever that property's accessors do. The
        /// name is a plain string, so renaming the property does not update it.
        /// </summary>
        [AccessedThroughProperty("CBCamera")]
        private ComboBox _CBCamera;

        [AccessedThroughProperty("Btoken")]
        private Button _Btoken;

        [AccessedThroughProperty("Truser")]
        private TextBox _Truser;

        [AccessedThroughProperty("TLuser")]
        private TextBox _TLuser;

        [AccessedThroughProperty("CBMic")]
        private ComboBox _CBMic;

        [AccessedThroughProperty("CBout")]
        private ComboBox _CBout;

        [AccessedThroughProperty("GVideoInterface")]
        private GroupBox _GVideoInterface;

        [AccessedThroughProperty("GLoginBox")]
        private GroupBox _GLoginBox;

        [AccessedThroughProperty("Caudio")]
        private CheckBox _Caudio;

        [AccessedThroughProperty("CVideo")]
        private CheckBox _CVideo;

        [AccessedThroughProperty("LCallStatus")]
        private Label _LCallStatus;

        /// <summary>
        /// Qualified because System.Threading is also imported and has its own Timer. This one
        /// raises Tick on the UI thread through the message loop.
        /// </summary>
        [AccessedThroughProperty("IdleTimer")]
        private System.Windows.Forms.Timer _IdleTimer;

        [AccessedThroughProperty("BHistory")]
        private Button _BHistory;

        [AccessedThroughProperty("BMessages")]
        private Button _BMessages;

        [AccessedThroughProperty("GStatusBox")]
        private GroupBox _GStatusBox;

        [AccessedThroughProperty("TSyncDiff")]
        private TextBox _TSyncDiff;

        [AccessedThroughProperty("Label10")]
        private Label _Label10;

        [AccessedThroughProperty("Label9")]
        private Label _Label9;

        [AccessedThroughProperty("Nquesize")]
        private NumericUpDown _Nquesize;

        [AccessedThroughProperty("Label8")]
        private Label _Label8;

        [AccessedThroughProperty("NFramerate")]
        private NumericUpDown _NFramerate;

        [AccessedThroughProperty("TbadFrames")]
        private TextBox _TbadFrames;

        [AccessedThroughProperty("TextBox1")]
        private TextBox _TextBox1;

        [AccessedThroughProperty("Label5")]
        private Label _Label5;

        [AccessedThroughProperty("Label6")]
        private Label _Label6;

        [AccessedThroughProperty("Label7")]
        private Label _Label7;

        [AccessedThroughProperty("Tframesent")]
        private TextBox _Tframesent;

        [AccessedThroughProperty("TcalledStatus")]
        private TextBox _TcalledStatus;

        [AccessedThroughProperty("Label4")]
        private Label _Label4;

        [AccessedThroughProperty("Label2")]
        private Label _Label2;

        [AccessedThroughProperty("Nquality")]
        private NumericUpDown _Nquality;

        [AccessedThroughProperty("Label3")]
        private Label _Label3;

        [AccessedThroughProperty("TCallerStatus")]
        private TextBox _TCallerStatus;

        [AccessedThroughProperty("PReceiveImage")]
        private PictureBox _PReceiveImage;

        [AccessedThroughProperty("BCommand")]
        private Button _BCommand;

        [AccessedThroughProperty("B1")]
        private Button _B1;

        [AccessedThroughProperty("B2")]
        private Button _B2;

        [AccessedThroughProperty("ltime")]
        private Label _ltime;

        [AccessedThroughProperty("LCallerid")]
        private Label _LCallerid;

        [AccessedThroughProperty("Ldate")]
        private Label _Ldate;

        [AccessedThroughProperty("Lbackground")]
        private Label _Lbackground;

        [AccessedThroughProperty("TtoCall")]
        private TextBox _TtoCall;

        [AccessedThroughProperty("lstatus")]
        private Label _lstatus;

        [AccessedThroughProperty("OFD")]
        private OpenFileDialog _OFD;

        [AccessedThroughProperty("GPhoneInterface")]
        private GroupBox _GPhoneInterface;

        /// <summary>
        /// Tick fires on the UI thread, so handlers may touch controls directly, but a slow handler
        /// stalls the whole window.
        /// </summary>
        [AccessedThroughProperty("RingerT")]
        private System.Windows.Forms.Timer _RingerT;

        [AccessedThroughProperty("PImage")]
        private PictureBox _PImage;

        [AccessedThroughProperty("PDragDrop")]
        private PictureBox _PDragDrop;

        [AccessedThroughProperty("PFProgress")]
        private ProgressBar _PFProgress;

        [AccessedThroughProperty("GMessagesI")]
        private GroupBox _GMessagesI;

        [AccessedThroughProperty("Tmessage")]
        private TextBox _Tmessage;

        [AccessedThroughProperty("Tto")]
        private TextBox _Tto;

        [AccessedThroughProperty("DGMessages")]
        private DataGridView _DGMessages;

        [AccessedThroughProperty("GChatI")]
        private GroupBox _GChatI;

        [AccessedThroughProperty("TchatTxt")]
        private TextBox _TchatTxt;

        [AccessedThroughProperty("DGChat")]
        private DataGridView _DGChat;

        [AccessedThroughProperty("GPreview")]
        private GroupBox _GPreview;

        [AccessedThroughProperty("Bmms")]
        private Button _Bmms;

        [AccessedThroughProperty("GAudioStatus")]
        private GroupBox _GAudioStatus;

        [AccessedThroughProperty("NASync")]
        private NumericUpDown _NASync;

        [AccessedThroughProperty("Label1")]
        private Label _Label1;

        [AccessedThroughProperty("VideoStats")]
        private GroupBox _VideoStats;

        [AccessedThroughProperty("Label18")]
        private Label _Label18;

        [AccessedThroughProperty("Label17")]
        private Label _Label17;

        [AccessedThroughProperty("Label16")]
        private Label _Label16;

        [AccessedThroughProperty("Label15")]
        private Label _Label15;

        [AccessedThroughProperty("Label14")]
        private Label _Label14;

        [AccessedThroughProperty("Label13")]
        private Label _Label13;

        [AccessedThroughProperty("TsipServerip")]
        private TextBox _TsipServerip;

        [AccessedThroughProperty("Txserverip")]
        private TextBox _Txserverip;

        /// <summary>
        /// Here the attribute says MtuBox while the field is mtuBox; it is the property name in the
        /// string, not the field name, that must match. The same holds for the other fields whose
        /// names lack the underscore prefix.
        /// </summary>
        [AccessedThroughProperty("MtuBox")]
        private TextBox mtuBox;

        [AccessedThroughProperty("Label19")]
        private Label _Label19;

        [AccessedThroughProperty("PlayListTitleColumn")]
        private DataGridViewTextBoxColumn playListTitleColumn;

        [AccessedThroughProperty("MessageImage")]
        private DataGridViewImageColumn _MessageImage;

        [AccessedThroughProperty("PlayListPathColumn")]
        private DataGridViewTextBoxColumn playListPathColumn;

        [AccessedThroughProperty("DataGridViewTextBoxColumn1")]
        private DataGridViewTextBoxColumn _DataGridViewTextBoxColumn1;

        [AccessedThroughProperty("Column1")]
        private DataGridViewImageColumn _Column1;

        [AccessedThroughProperty("DataGridViewTextBoxColumn3")]
        private DataGridViewTextBoxColumn _DataGridViewTextBoxColumn3;

        [AccessedThroughProperty("cGlocalmodem")]
        private GroupBox _cGlocalmodem;

        [AccessedThroughProperty("LLDerror")]
        private Label _LLDerror;

        [AccessedThroughProperty("LLDReady")]
        private Label _LLDReady;

        [AccessedThroughProperty("LLDBusy")]
        private Label _LLDBusy;

        [AccessedThroughProperty("LLDIdle")]
        private Label _LLDIdle;

        [AccessedThroughProperty("Label23")]
        private Label _Label23;

        [AccessedThroughProperty("Label22")]
        private Label _Label22;

        [AccessedThroughProperty("Label21")]
        private Label _Label21;

        [AccessedThroughProperty("Label20")]
        private Label _Label20;

        [AccessedThroughProperty("Bautoanswer")]
        private Button _Bautoanswer;

        [AccessedThroughProperty("BFileExplorer")]
        private Button _BFileExplorer;

        [AccessedThroughProperty("ActionButton9")]
        private Button actionButton9;

        [AccessedThroughProperty("ActionButton8")]
        private Button actionButton8;

        [AccessedThroughProperty("LMute")]
        private Label _LMute;

        [AccessedThroughProperty("GFileExplorer")]
        private GroupBox _GFileExplorer;

        [AccessedThroughProperty("TVRemote")]
        private TreeView _TVRemote;

        [AccessedThroughProperty("GMediaPlayer")]
        private GroupBox _GMediaPlayer;

        [AccessedThroughProperty("DGPlayList")]
        private DataGridView _DGPlayList;

        [AccessedThroughProperty("DataGridViewTextBoxColumn2")]
        private DataGridViewTextBoxColumn _DataGridViewTextBoxColumn2;

        [AccessedThroughProperty("BVrecord")]
        private Button _BVrecord;

        [AccessedThroughProperty("Button1")]
        private Button _Button1;

        [AccessedThroughProperty("Button2")]
        private Button _Button2;

        [AccessedThroughProperty("GEmojis")]
        private GroupBox _GEmojis;

        [AccessedThroughProperty("EmojiPictureBox13")]
        private PictureBox emojiPictureBox13;

        [AccessedThroughProperty("EmojiPictureBox12")]
        private PictureBox emojiPictureBox12;

        [AccessedThroughProperty("EmojiPictureBox11")]
        private PictureBox emojiPictureBox11;

        [AccessedThroughProperty("EmojiPictureBox10")]
        private PictureBox emojiPictureBox10;

        [AccessedThroughProperty("EmojiPictureBox9")]
        private PictureBox emojiPictureBox9;

        [AccessedThroughProperty("EmojiPictureBox8")]
        private PictureBox emojiPictureBox8;

        [AccessedThroughProperty("EmojiPictureBox7")]
        private PictureBox emojiPictureBox7;

        [AccessedThroughProperty("EmojiPictureBox6")]
        private PictureBox emojiPictureBox6;

        [AccessedThroughProperty("EmojiPictureBox5")]
        private PictureBox emojiPictureBox5;

        [AccessedThroughProperty("EmojiPictureBox4")]
        private PictureBox emojiPictureBox4;

        [AccessedThroughProperty("EmojiPictureBox3")]
        private PictureBox emojiPictureBox3;

        [AccessedThroughProperty("EmojiPictureBox2")]
        private PictureBox emojiPictureBox2;

        [AccessedThroughProperty("EmojiPictureBox1")]
        private PictureBox emojiPictureBox1;

        [AccessedThroughProperty("EmojiPictureBox0")]
        private PictureBox emojiPictureBox0;

        [AccessedThroughProperty("Button3")]
        private Button _Button3;

        [AccessedThroughProperty("NABuffer")]
        private NumericUpDown _NABuffer;

        [AccessedThroughProperty("Label11")]
        private Label _Label11;

        [AccessedThroughProperty("NSperSec")]
        private NumericUpDown _NSperSec;

        [AccessedThroughProperty("Label12")]
        private Label _Label12;

        [AccessedThroughProperty("GHistoryI")]
        private GroupBox _GHistoryI;

        [AccessedThroughProperty("DGHistory")]
        private DataGridView _DGHistory;

        [AccessedThroughProperty("Column2")]
        private DataGridViewTextBoxColumn _Column2;

        [AccessedThroughProperty("Column3")]
        private DataGridViewTextBoxColumn _Column3;

        [AccessedThroughProperty("Column4")]
        private DataGridViewTextBoxColumn _Column4;

        [AccessedThroughProperty("Button4")]
        private Button _Button4;

        [AccessedThroughProperty("Label28")]
        private Label _Label28;

        [AccessedThroughProperty("BDallowed")]
        private Button _BDallowed;

        [AccessedThroughProperty("BVallowed")]
        private Button _BVallowed;

        [AccessedThroughProperty("Baallowed")]
        private Button _Baallowed;

        [AccessedThroughProperty("Label24")]
        private Label _Label24;

        [AccessedThroughProperty("Label30")]
        private Label _Label30;

        [AccessedThroughProperty("Label31")]
        private Label _Label31;

        [AccessedThroughProperty("ColumnButtonRenderer1")]
        private ColumnButtonRenderer _ColumnButtonRenderer1;

        [AccessedThroughProperty("GCallServices")]
        private GroupBox _GCallServices;

        [AccessedThroughProperty("LDService")]
        private Label _LDService;

        [AccessedThroughProperty("LVService")]
        private Label _LVService;

        [AccessedThroughProperty("LAService")]
        private Label _LAService;

        [AccessedThroughProperty("Label25")]
        private Label _Label25;

        [AccessedThroughProperty("Label26")]
        private Label _Label26;

        [AccessedThroughProperty("Label27")]
        private Label _Label27;

        [AccessedThroughProperty("Label33")]
        private Label _Label33;

        [AccessedThroughProperty("Label35")]
        private Label _Label35;

        [AccessedThroughProperty("Label32")]
        private Label _Label32;

        [AccessedThroughProperty("Label29")]
        private Label _Label29;

        [AccessedThroughProperty("TSCodec")]
        private JCS.ToggleSwitch _TSCodec;

        [AccessedThroughProperty("LServerMode")]
        private Label _LServerMode;

        [AccessedThroughProperty("TGMusicServer")]
        private JCS.ToggleSwitch _TGMusicServer;

        [AccessedThroughProperty("Bstartmp3")]
        private Button _Bstartmp3;

        [AccessedThroughProperty("BstopMp3")]
        private Button _BstopMp3;

        [AccessedThroughProperty("Bnextmp3")]
        private Button _Bnextmp3;

        [AccessedThroughProperty("Label34")]
        private Label _Label34;

        [AccessedThroughProperty("Label36")]
        private Label _Label36;

        [AccessedThroughProperty("TGScreen")]
        private JCS.ToggleSwitch _TGScreen;

        private SpeexCodec enc;

        private SpeexCodec dec;

        private PacketFactory renvotec;

        private DataFactory dxp;

        private PacketFactory pxpr;

        private RENVOTECStatusLIne lc;

        private IPAddress xip;

        private string xips;

        private IPAddress sip;

        private string sips;

        private int mtu;

        private int caller;

        private int called;

        private bool Iamcaller;

        private int myport;

        private TokenFactory TK;

        private string luser;

        private string ruser;

        /// <summary>
        /// Written with the full namespace because NAudio.Wave, also imported, defines WaveIn and
        /// WaveOut too; the bare names would be ambiguous.
        /// </summary>
        private LumiSoft.Media.Wave.WaveIn m_pWaveIn;

        private LumiSoft.Media.Wave.WaveOut m_pWaveOut;

        private LumiSoft.Media.Wave.WaveIn recordwave;

        /// <summary>
        /// Emgu.CV VideoCapture wraps a native capture handle; the camera stays held until the
        /// object is disposed.
        /// </summary>
        private VideoCapture cam;

        private bool answered;

        private bool cameraon;

        private bool micstarted;

        private bool camstarted;

        /// <summary>
        /// System.Threading.Timer runs its callback on a thread-pool thread, not the UI thread, so
        /// any control touched from that callback has to be reached through Invoke or BeginInvoke.
        /// Disposing the timer is what stops further callbacks.
        /// </summary>
        private System.Threading.Timer camtimer;

        private int statustimeout;

        private int callsatus;

        private int laststatus;

        /// <summary>
        /// TimerCallback is the delegate type System.Threading.Timer takes; its one parameter
        /// receives the state object given when the timer is created.
        /// </summary>
        private TimerCallback timerDelegate;

        /// <summary>
        /// NAudio's playback interface; its objects are not interchangeable with the LumiSoft
        /// WaveOut fields.
        /// </summary>
        private IWavePlayer waveOutDevice;

        private MessageFactory MF;

        private string destFolder;

        /// <summary>
        /// A UdpClient keeps its socket, and any local port it bound, until Close or Dispose is
        /// called.
        /// </summary>
        private UdpClient MControl;

        private IPEndPoint rendPoint;

        public IPEndPoint lendPoint;

        public int servicetype;

        /// <summary>
        /// Typed as object: until assigned it holds null, not false or 0, and any bool or number
        /// stored here is boxed.
        /// </summary>
        private object closing;

        private MainWindow.CALL_STATUS cs;

        public List<byte> jpgstream;

        public List<byte> pcm;

        private double lasttime;

        private bool micoff;

        private byte[] nullbyte;

        /// <summary>
        /// 44 is 0x2C, the Win32 virtual-key code for Print Screen, in the form taken by the bVk
        /// argument of keybd_event. Being a short, it needs a cast to byte there.
        /// </summary>
        private const short VK_SNAPSHOT = 44;

        public int frameCount;

        public bool videorecording;

        public bool showscreen;

        /// <summary>
        /// Holds its socket and bound port until closed, as with MControl.
        /// </summary>
        public UdpClient aincomming;

        public bool recording;

        public byte[] recordbuffer;

        /// <summary>
        /// These players are LumiSoft ones, not NAudio ones, qualified for the same reason as
        /// m_pWaveIn.
        /// </summary>
        public LumiSoft.Media.Wave.WaveOut wout;

        public LumiSoft.Media.Wave.WaveOut wout1;

        public LumiSoft.Media.Wave.WaveOut wout2;

        /// <summary>
        /// Typed as object, so it starts as null rather than false.
        /// </summary>
        private object autoanswer;

        private TreeNode currentnode;

        private RENVOTECRecordFactory rxp;

        public int buffersize;

        public int samplepersec;

        /// <summary>
        /// Both are typed as object, so each starts as null rather than false or 0, and stored
        /// numbers are boxed.
        /// </summary>
        public object mp3server;

        public object mp3count;

        /// <summary>
        /// Typed as object, so it starts as null rather than false.
        /// </summary>
        private object gettingmp3;

        /// <summary>
        /// Null until an array is assigned; indexing before that throws.
        /// </summary>
        private int[] mp3Slots;

        private int masterx;

        /// <summary>
        /// keybd_event injects a synthetic key event into the input stream. A press must be
        /// followed by a call with KEYEVENTF_KEYUP (2) in dwFlags, or the key stays logically held
        /// down. ExactSpelling fits because user32 exports this function under this name alone,
        /// with no A or W variant.
        /// </summary>
        [DllImport("user32", EntryPoint = "keybd_event", CharSet = CharSet.Ansi, ExactSpelling = true, SetLastError = true)]
        private static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);
    }
}
