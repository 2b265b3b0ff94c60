namespace CalteTec
{
    public partial class MainWindow : global::System.Windows.Forms.Form
    {
        #region Controls
        #region CBCamera

        internal virtual global::System.Windows.Forms.ComboBox CBCamera
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CBCamera;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _CBCamera = value;
            }
        }

        #endregion
        #region Btoken

        internal virtual global::System.Windows.Forms.Button Btoken
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Btoken;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Btoken = _Btoken;
                if (withEventsField_Btoken != null)
                {
                    withEventsField_Btoken.Click -= Button3_Click;
                }

                _Btoken = value;
                if (_Btoken != null)
                {
                    _Btoken.Click += Button3_Click;
                }
            }
        }

        #endregion
        #region Truser

        internal virtual global::System.Windows.Forms.TextBox Truser
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Truser;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Truser = _Truser;
                if (withEventsField_Truser != null)
                {
                    withEventsField_Truser.TextChanged -= Truser_TextChanged;
                }

                _Truser = value;
                if (_Truser != null)
                {
                    _Truser.TextChanged += Truser_TextChanged;
                }
            }
        }

        #endregion
        #region TLuser

        internal virtual global::System.Windows.Forms.TextBox TLuser
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TLuser;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TLuser = value;
            }
        }

        #endregion
        #region CBMic

        internal virtual global::System.Windows.Forms.ComboBox CBMic
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CBMic;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _CBMic = value;
            }
        }

        #endregion
        #region CBout

        internal virtual global::System.Windows.Forms.ComboBox CBout
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CBout;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _CBout = value;
            }
        }

        #endregion
        #region GVideoInterface

        internal virtual global::System.Windows.Forms.GroupBox GVideoInterface
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GVideoInterface;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GVideoInterface = value;
            }
        }

        #endregion
        #region GLoginBox

        internal virtual global::System.Windows.Forms.GroupBox GLoginBox
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GLoginBox;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GLoginBox = value;
            }
        }

        #endregion
        #region Caudio

        internal virtual global::System.Windows.Forms.CheckBox Caudio
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Caudio;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Caudio = _Caudio;
                if (withEventsField_Caudio != null)
                {
                    withEventsField_Caudio.CheckedChanged -= Caudio_CheckedChanged;
                }

                _Caudio = value;
                if (_Caudio != null)
                {
                    _Caudio.CheckedChanged += Caudio_CheckedChanged;
                }
            }
        }

        #endregion
        #region CVideo

        internal virtual global::System.Windows.Forms.CheckBox CVideo
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _CVideo;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_CVideo = _CVideo;
                if (withEventsField_CVideo != null)
                {
                    withEventsField_CVideo.CheckedChanged -= CVideo_CheckedChanged;
                }

                _CVideo = value;
                if (_CVideo != null)
                {
                    _CVideo.CheckedChanged += CVideo_CheckedChanged;
                }
            }
        }

        #endregion
        #region LCallStatus

        internal virtual global::System.Windows.Forms.Label LCallStatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _LCallStatus;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LCallStatus = value;
            }
        }

        #endregion
        #region IdleTimer

        internal virtual global::System.Windows.Forms.Timer IdleTimer
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _IdleTimer;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_IdleTimer = _IdleTimer;
                if (withEventsField_IdleTimer != null)
                {
                    withEventsField_IdleTimer.Tick -= IdleTimer_Tick;
                }

                _IdleTimer = value;
                if (_IdleTimer != null)
                {
                    _IdleTimer.Tick += IdleTimer_Tick;
                }
            }
        }

        #endregion
        #region BHistory

        internal virtual global::System.Windows.Forms.Button BHistory
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _BHistory;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_BHistory = _BHistory;
                if (withEventsField_BHistory != null)
                {
                    withEventsField_BHistory.Click -= B3_Click;
                }

                _BHistory = value;
                if (_BHistory != null)
                {
                    _BHistory.Click += B3_Click;
                }
            }
        }

        #endregion
        #region BMessages

        internal virtual global::System.Windows.Forms.Button BMessages
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _BMessages;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_BMessages = _BMessages;
                if (withEventsField_BMessages != null)
                {
                    withEventsField_BMessages.Click -= Button3_Click_1;
                }

                _BMessages = value;
                if (_BMessages != null)
                {
                    _BMessages.Click += Button3_Click_1;
                }
            }
        }

        #endregion
        #region GStatusBox

        internal virtual global::System.Windows.Forms.GroupBox GStatusBox
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GStatusBox;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GStatusBox = value;
            }
        }

        #endregion
        #region TSyncDiff

        internal virtual global::System.Windows.Forms.TextBox TSyncDiff
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TSyncDiff;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TSyncDiff = value;
            }
        }

        #endregion
        #region Label10

        internal virtual global::System.Windows.Forms.Label Label10
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label10;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label10 = value;
            }
        }

        #endregion
        #region Label9

        internal virtual global::System.Windows.Forms.Label Label9
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label9;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }

        #endregion
        #region Nquesize

        internal virtual global::System.Windows.Forms.NumericUpDown Nquesize
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Nquesize;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Nquesize = _Nquesize;
                if (withEventsField_Nquesize != null)
                {
                    withEventsField_Nquesize.ValueChanged -= NumericUpDown1_ValueChanged;
                }

                _Nquesize = value;
                if (_Nquesize != null)
                {
                    _Nquesize.ValueChanged += NumericUpDown1_ValueChanged;
                }
            }
        }

        #endregion
        #region Label8

        internal virtual global::System.Windows.Forms.Label Label8
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label8;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label8 = value;
            }
        }

        #endregion
        #region NFramerate

        internal virtual global::System.Windows.Forms.NumericUpDown NFramerate
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _NFramerate;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_NFramerate = _NFramerate;
                if (withEventsField_NFramerate != null)
                {
                    withEventsField_NFramerate.ValueChanged -= NFramerate_ValueChanged;
                }

                _NFramerate = value;
                if (_NFramerate != null)
                {
                    _NFramerate.ValueChanged += NFramerate_ValueChanged;
                }
            }
        }

        #endregion
        #region TbadFrames

        internal virtual global::System.Windows.Forms.TextBox TbadFrames
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TbadFrames;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TbadFrames = value;
            }
        }

        #endregion
        #region TextBox1

        internal virtual global::System.Windows.Forms.TextBox TextBox1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TextBox1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TextBox1 = value;
            }
        }

        #endregion
        #region Label5

        internal virtual global::System.Windows.Forms.Label Label5
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label5;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }

        #endregion
        #region Label6

        internal virtual global::System.Windows.Forms.Label Label6
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label6;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }

        #endregion
        #region Label7

        internal virtual global::System.Windows.Forms.Label Label7
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label7;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label7 = value;
            }
        }

        #endregion
        #region Tframesent

        internal virtual global::System.Windows.Forms.TextBox Tframesent
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Tframesent;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Tframesent = value;
            }
        }

        #endregion
        #region TcalledStatus

        internal virtual global::System.Windows.Forms.TextBox TcalledStatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TcalledStatus;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TcalledStatus = value;
            }
        }

        #endregion
        #region Label4

        internal virtual global::System.Windows.Forms.Label Label4
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label4;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        #endregion
        #region Label2

        internal virtual global::System.Windows.Forms.Label Label2
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        #endregion
        #region Nquality

        internal virtual global::System.Windows.Forms.NumericUpDown Nquality
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Nquality;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Nquality = value;
            }
        }

        #endregion
        #region Label3

        internal virtual global::System.Windows.Forms.Label Label3
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label3;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        #endregion
        #region TCallerStatus

        internal virtual global::System.Windows.Forms.TextBox TCallerStatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TCallerStatus;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TCallerStatus = value;
            }
        }

        #endregion
        #region PReceiveImage

        internal virtual global::System.Windows.Forms.PictureBox PReceiveImage
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PReceiveImage;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PReceiveImage = value;
            }
        }

        #endregion
        #region BCommand

        internal virtual global::System.Windows.Forms.Button BCommand
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _BCommand;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_BCommand = _BCommand;
                if (withEventsField_BCommand != null)
                {
                    withEventsField_BCommand.Click -= Button5_Click_1;
                }

                _BCommand = value;
                if (_BCommand != null)
                {
                    _BCommand.Click += Button5_Click_1;
                }
            }
        }

        #endregion
        #region B1

        internal virtual global::System.Windows.Forms.Button B1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _B1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_B1 = _B1;
                if (withEventsField_B1 != null)
                {
                    withEventsField_B1.Click -= Button2_Click_2;
                }

                _B1 = value;
                if (_B1 != null)
                {
                    _B1.Click += Button2_Click_2;
                }
            }
        }

        #endregion
        #region B2

        internal virtual global::System.Windows.Forms.Button B2
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _B2;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_B2 = _B2;
                if (withEventsField_B2 != null)
                {
                    withEventsField_B2.Click -= Button6_Click;
                }

                _B2 = value;
                if (_B2 != null)
                {
                    _B2.Click += Button6_Click;
                }
            }
        }

        #endregion
        #region ltime

        internal virtual global::System.Windows.Forms.Label ltime
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _ltime;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ltime = value;
            }
        }

        #endregion
        #region LCallerid

        internal virtual global::System.Windows.Forms.Label LCallerid
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _LCallerid;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _LCallerid = value;
            }
        }

        #endregion
        #region Ldate

        internal virtual global::System.Windows.Forms.Label Ldate
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Ldate;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Ldate = value;
            }
        }

        #endregion
        #region Lbackground

        internal virtual global::System.Windows.Forms.Label Lbackground
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Lbackground;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Lbackground = value;
            }
        }

        #endregion
        #region TtoCall

        internal virtual global::System.Windows.Forms.TextBox TtoCall
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TtoCall;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_TtoCall = _TtoCall;
                if (withEventsField_TtoCall != null)
                {
                    withEventsField_TtoCall.KeyPress -= TtoCall_KeyPress;
                }

                _TtoCall = value;
                if (_TtoCall != null)
                {
                    _TtoCall.KeyPress += TtoCall_KeyPress;
                }
            }
        }

        #endregion
        #region lstatus

        internal virtual global::System.Windows.Forms.Label lstatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _lstatus;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lstatus = value;
            }
        }

        #endregion
        #region OFD

        internal virtual global::System.Windows.Forms.OpenFileDialog OFD
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _OFD;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _OFD = value;
            }
        }

        #endregion
        #region GPhoneInterface

        internal virtual global::System.Windows.Forms.GroupBox GPhoneInterface
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GPhoneInterface;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GPhoneInterface = value;
            }
        }

        #endregion
        #region RingerT

        internal virtual global::System.Windows.Forms.Timer RingerT
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _RingerT;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_RingerT = _RingerT;
                if (withEventsField_RingerT != null)
                {
                    withEventsField_RingerT.Tick -= RingerT_Tick;
                }

                _RingerT = value;
                if (_RingerT != null)
                {
                    _RingerT.Tick += RingerT_Tick;
                }
            }
        }

        #endregion
        #region PImage

        internal virtual global::System.Windows.Forms.PictureBox PImage
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PImage;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PImage = value;
            }
        }

        #endregion
        #region PDragDrop

        internal virtual global::System.Windows.Forms.PictureBox PDragDrop
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PDragDrop;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PDragDrop = value;
            }
        }

        #endregion
        #region PFProgress

        internal virtual global::System.Windows.Forms.ProgressBar PFProgress
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _PFProgress;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PFProgress = value;
            }
        }

        #endregion
        #region GMessagesI

        internal virtual global::System.Windows.Forms.GroupBox GMessagesI
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GMessagesI;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GMessagesI = value;
            }
        }

        #endregion
        #region Tmessage

        internal virtual global::System.Windows.Forms.TextBox Tmessage
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Tmessage;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Tmessage = _Tmessage;
                if (withEventsField_Tmessage != null)
                {
                    withEventsField_Tmessage.KeyPress -= Tmessage_KeyPress;
                }

                _Tmessage = value;
                if (_Tmessage != null)
                {
                    _Tmessage.KeyPress += Tmessage_KeyPress;
                }
            }
        }

        #endregion
        #region Tto

        internal virtual global::System.Windows.Forms.TextBox Tto
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Tto;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Tto = _Tto;
                if (withEventsField_Tto != null)
                {
                    withEventsField_Tto.KeyPress -= Tto_KeyPress;
                }

                _Tto = value;
                if (_Tto != null)
                {
                    _Tto.KeyPress += Tto_KeyPress;
                }
            }
        }

        #endregion
        #region DGMessages

        internal virtual global::System.Windows.Forms.DataGridView DGMessages
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DGMessages;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DGMessages = value;
            }
        }

        #endregion
        #region GChatI

        internal virtual global::System.Windows.Forms.GroupBox GChatI
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GChatI;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GChatI = value;
            }
        }

        #endregion
        #region TchatTxt

        internal virtual global::System.Windows.Forms.TextBox TchatTxt
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TchatTxt;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_TchatTxt = _TchatTxt;
                if (withEventsField_TchatTxt != null)
                {
                    withEventsField_TchatTxt.KeyPress -= TchatTxt_KeyPress;
                }

                _TchatTxt = value;
                if (_TchatTxt != null)
                {
                    _TchatTxt.KeyPress += TchatTxt_KeyPress;
                }
            }
        }

        #endregion
        #region DGChat

        internal virtual global::System.Windows.Forms.DataGridView DGChat
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DGChat;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DGChat = value;
            }
        }

        #endregion
        #region GPreview

        internal virtual global::System.Windows.Forms.GroupBox GPreview
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GPreview;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GPreview = value;
            }
        }

        #endregion
        #region Bmms

        internal virtual global::System.Windows.Forms.Button Bmms
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Bmms;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_Bmms = _Bmms;
                if (withEventsField_Bmms != null)
                {
                    withEventsField_Bmms.Click -= Bmms_Click;
                }

                _Bmms = value;
                if (_Bmms != null)
                {
                    _Bmms.Click += Bmms_Click;
                }
            }
        }

        #endregion
        #region GAudioStatus

        internal virtual global::System.Windows.Forms.GroupBox GAudioStatus
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GAudioStatus;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GAudioStatus = value;
            }
        }

        #endregion
        #region NASync

        internal virtual global::System.Windows.Forms.NumericUpDown NASync
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _NASync;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                var withEventsField_NASync = _NASync;
                if (withEventsField_NASync != null)
                {
                    withEventsField_NASync.ValueChanged -= NASync_ValueChanged;
                }

                _NASync = value;
                if (_NASync != null)
                {
                    _NASync.ValueChanged += NASync_ValueChanged;
                }
            }
        }

        #endregion
        #region Label1

        internal virtual global::System.Windows.Forms.Label Label1
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        #endregion
        #region VideoStats

        internal virtual global::System.Windows.Forms.GroupBox VideoStats
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _VideoStats;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _VideoStats = value;
            }
        }

        #endregion
        #region Label18

        internal virtual global::System.Windows.Forms.Label Label18
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label18;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label18 = value;
            }
        }

        #endregion
        #region Label17

        internal virtual global::System.Windows.Forms.Label Label17
        {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label17;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label17 = value;
            }
        }

        #endregion

        #endregion
    }
}
