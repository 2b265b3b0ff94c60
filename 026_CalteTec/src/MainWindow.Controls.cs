using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalteTec
{
    public partial class MainWindow
    {
        internal virtual Label Label16
        {
            get
            {
                return _Label16;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label16 = value;
            }
        }

        internal virtual Label Label15
        {
            get
            {
                return _Label15;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label15 = value;
            }
        }

        internal virtual Label Label14
        {
            get
            {
                return _Label14;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label14 = value;
            }
        }

        internal virtual Label Label13
        {
            get
            {
                return _Label13;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label13 = value;
            }
        }

        internal virtual TextBox TsipServerip
        {
            get
            {
                return _TsipServerip;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TsipServerip = value;
            }
        }

        internal virtual TextBox Txserverip
        {
            get
            {
                return _Txserverip;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Txserverip = value;
            }
        }

        internal virtual TextBox MtuBox
        {
            get
            {
                return mtuBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                mtuBox = value;
            }
        }

        internal virtual Label Label19
        {
            get
            {
                return _Label19;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label19 = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn PlayListTitleColumn
        {
            get
            {
                return playListTitleColumn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                playListTitleColumn = value;
            }
        }

        internal virtual DataGridViewImageColumn MessageImage
        {
            get
            {
                return _MessageImage;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _MessageImage = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn PlayListPathColumn
        {
            get
            {
                return playListPathColumn;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                playListPathColumn = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn1
        {
            get
            {
                return _DataGridViewTextBoxColumn1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DataGridViewTextBoxColumn1 = value;
            }
        }

        internal virtual DataGridViewImageColumn Column1
        {
            get
            {
                return _Column1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Column1 = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn3
        {
            get
            {
                return _DataGridViewTextBoxColumn3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DataGridViewTextBoxColumn3 = value;
            }
        }

        internal virtual GroupBox cGlocalmodem
        {
            get
            {
                return _cGlocalmodem;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _cGlocalmodem = value;
            }
        }

        internal virtual Label LLDerror
        {
            get
            {
                return _LLDerror;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LLDerror = value;
            }
        }

        internal virtual Label LLDReady
        {
            get
            {
                return _LLDReady;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LLDReady = value;
            }
        }

        internal virtual Label LLDBusy
        {
            get
            {
                return _LLDBusy;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LLDBusy = value;
            }
        }

        internal virtual Label LLDIdle
        {
            get
            {
                return _LLDIdle;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LLDIdle = value;
            }
        }

        internal virtual Label Label23
        {
            get
            {
                return _Label23;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label23 = value;
            }
        }

        internal virtual Label Label22
        {
            get
            {
                return _Label22;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label22 = value;
            }
        }

        internal virtual Label Label21
        {
            get
            {
                return _Label21;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label21 = value;
            }
        }

        internal virtual Label Label20
        {
            get
            {
                return _Label20;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label20 = value;
            }
        }

        internal virtual Button Bautoanswer
        {
            get
            {
                return _Bautoanswer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Bautoanswer_Click;
                Button bautoanswerCtl = _Bautoanswer;
                if (bautoanswerCtl != null)
                {
                    bautoanswerCtl.Click -= obj;
                }

                _Bautoanswer = value;
                bautoanswerCtl = _Bautoanswer;
                if (bautoanswerCtl != null)
                {
                    bautoanswerCtl.Click += obj;
                }
            }
        }

        internal virtual Button BFileExplorer
        {
            get
            {
                return _BFileExplorer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = BFileExplorer_Click;
                Button bFileExplorerCtl = _BFileExplorer;
                if (bFileExplorerCtl != null)
                {
                    bFileExplorerCtl.Click -= obj;
                }

                _BFileExplorer = value;
                bFileExplorerCtl = _BFileExplorer;
                if (bFileExplorerCtl != null)
                {
                    bFileExplorerCtl.Click += obj;
                }
            }
        }

        internal virtual Button ActionButton9
        {
            get
            {
                return actionButton9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = ActionButton9_Click;
                Button actionButton9Ctl = actionButton9;
                if (actionButton9Ctl != null)
                {
                    actionButton9Ctl.Click -= obj;
                }

                actionButton9 = value;
                actionButton9Ctl = actionButton9;
                if (actionButton9Ctl != null)
                {
                    actionButton9Ctl.Click += obj;
                }
            }
        }

        internal virtual Button ActionButton8
        {
            get
            {
                return actionButton8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = ActionButton8_Click;
                Button actionButton8Ctl = actionButton8;
                if (actionButton8Ctl != null)
                {
                    actionButton8Ctl.Click -= obj;
                }

                actionButton8 = value;
                actionButton8Ctl = actionButton8;
                if (actionButton8Ctl != null)
                {
                    actionButton8Ctl.Click += obj;
                }
            }
        }

        internal virtual Label LMute
        {
            get
            {
                return _LMute;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = LMute_Click;
                Label lMuteCtl = _LMute;
                if (lMuteCtl != null)
                {
                    lMuteCtl.Click -= obj;
                }

                _LMute = value;
                lMuteCtl = _LMute;
                if (lMuteCtl != null)
                {
                    lMuteCtl.Click += obj;
                }
            }
        }

        internal virtual GroupBox GFileExplorer
        {
            get
            {
                return _GFileExplorer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GFileExplorer = value;
            }
        }

        internal virtual TreeView TVRemote
        {
            get
            {
                return _TVRemote;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TVRemote = value;
            }
        }

        internal virtual GroupBox GMediaPlayer
        {
            get
            {
                return _GMediaPlayer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GMediaPlayer = value;
            }
        }

        internal virtual DataGridView DGPlayList
        {
            get
            {
                return _DGPlayList;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DGPlayList = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn DataGridViewTextBoxColumn2
        {
            get
            {
                return _DataGridViewTextBoxColumn2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DataGridViewTextBoxColumn2 = value;
            }
        }

        internal virtual Button BVrecord
        {
            get
            {
                return _BVrecord;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = BVrecord_Click;
                Button bVrecordCtl = _BVrecord;
                if (bVrecordCtl != null)
                {
                    bVrecordCtl.Click -= obj;
                }

                _BVrecord = value;
                bVrecordCtl = _BVrecord;
                if (bVrecordCtl != null)
                {
                    bVrecordCtl.Click += obj;
                }
            }
        }

        internal virtual Button Button1
        {
            get
            {
                return _Button1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Button1_Click;
                Button button1Ctl = _Button1;
                if (button1Ctl != null)
                {
                    button1Ctl.Click -= obj;
                }

                _Button1 = value;
                button1Ctl = _Button1;
                if (button1Ctl != null)
                {
                    button1Ctl.Click += obj;
                }
            }
        }

        internal virtual Button Button2
        {
            get
            {
                return _Button2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Button2_Click;
                Button button2Ctl = _Button2;
                if (button2Ctl != null)
                {
                    button2Ctl.Click -= obj;
                }

                _Button2 = value;
                button2Ctl = _Button2;
                if (button2Ctl != null)
                {
                    button2Ctl.Click += obj;
                }
            }
        }

        internal virtual GroupBox GEmojis
        {
            get
            {
                return _GEmojis;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GEmojis = value;
            }
        }

        internal virtual PictureBox EmojiPictureBox13
        {
            get
            {
                return emojiPictureBox13;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox13Ctl = emojiPictureBox13;
                if (emojiPictureBox13Ctl != null)
                {
                    emojiPictureBox13Ctl.Click -= obj;
                }

                emojiPictureBox13 = value;
                emojiPictureBox13Ctl = emojiPictureBox13;
                if (emojiPictureBox13Ctl != null)
                {
                    emojiPictureBox13Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox12
        {
            get
            {
                return emojiPictureBox12;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox12Ctl = emojiPictureBox12;
                if (emojiPictureBox12Ctl != null)
                {
                    emojiPictureBox12Ctl.Click -= obj;
                }

                emojiPictureBox12 = value;
                emojiPictureBox12Ctl = emojiPictureBox12;
                if (emojiPictureBox12Ctl != null)
                {
                    emojiPictureBox12Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox11
        {
            get
            {
                return emojiPictureBox11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox11Ctl = emojiPictureBox11;
                if (emojiPictureBox11Ctl != null)
                {
                    emojiPictureBox11Ctl.Click -= obj;
                }

                emojiPictureBox11 = value;
                emojiPictureBox11Ctl = emojiPictureBox11;
                if (emojiPictureBox11Ctl != null)
                {
                    emojiPictureBox11Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox10
        {
            get
            {
                return emojiPictureBox10;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox10Ctl = emojiPictureBox10;
                if (emojiPictureBox10Ctl != null)
                {
                    emojiPictureBox10Ctl.Click -= obj;
                }

                emojiPictureBox10 = value;
                emojiPictureBox10Ctl = emojiPictureBox10;
                if (emojiPictureBox10Ctl != null)
                {
                    emojiPictureBox10Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox9
        {
            get
            {
                return emojiPictureBox9;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox9Ctl = emojiPictureBox9;
                if (emojiPictureBox9Ctl != null)
                {
                    emojiPictureBox9Ctl.Click -= obj;
                }

                emojiPictureBox9 = value;
                emojiPictureBox9Ctl = emojiPictureBox9;
                if (emojiPictureBox9Ctl != null)
                {
                    emojiPictureBox9Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox8
        {
            get
            {
                return emojiPictureBox8;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox8Ctl = emojiPictureBox8;
                if (emojiPictureBox8Ctl != null)
                {
                    emojiPictureBox8Ctl.Click -= obj;
                }

                emojiPictureBox8 = value;
                emojiPictureBox8Ctl = emojiPictureBox8;
                if (emojiPictureBox8Ctl != null)
                {
                    emojiPictureBox8Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox7
        {
            get
            {
                return emojiPictureBox7;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox7Ctl = emojiPictureBox7;
                if (emojiPictureBox7Ctl != null)
                {
                    emojiPictureBox7Ctl.Click -= obj;
                }

                emojiPictureBox7 = value;
                emojiPictureBox7Ctl = emojiPictureBox7;
                if (emojiPictureBox7Ctl != null)
                {
                    emojiPictureBox7Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox6
        {
            get
            {
                return emojiPictureBox6;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox6Ctl = emojiPictureBox6;
                if (emojiPictureBox6Ctl != null)
                {
                    emojiPictureBox6Ctl.Click -= obj;
                }

                emojiPictureBox6 = value;
                emojiPictureBox6Ctl = emojiPictureBox6;
                if (emojiPictureBox6Ctl != null)
                {
                    emojiPictureBox6Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox5
        {
            get
            {
                return emojiPictureBox5;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox5Ctl = emojiPictureBox5;
                if (emojiPictureBox5Ctl != null)
                {
                    emojiPictureBox5Ctl.Click -= obj;
                }

                emojiPictureBox5 = value;
                emojiPictureBox5Ctl = emojiPictureBox5;
                if (emojiPictureBox5Ctl != null)
                {
                    emojiPictureBox5Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox4
        {
            get
            {
                return emojiPictureBox4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox4Ctl = emojiPictureBox4;
                if (emojiPictureBox4Ctl != null)
                {
                    emojiPictureBox4Ctl.Click -= obj;
                }

                emojiPictureBox4 = value;
                emojiPictureBox4Ctl = emojiPictureBox4;
                if (emojiPictureBox4Ctl != null)
                {
                    emojiPictureBox4Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox3
        {
            get
            {
                return emojiPictureBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox3Ctl = emojiPictureBox3;
                if (emojiPictureBox3Ctl != null)
                {
                    emojiPictureBox3Ctl.Click -= obj;
                }

                emojiPictureBox3 = value;
                emojiPictureBox3Ctl = emojiPictureBox3;
                if (emojiPictureBox3Ctl != null)
                {
                    emojiPictureBox3Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox2
        {
            get
            {
                return emojiPictureBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox2Ctl = emojiPictureBox2;
                if (emojiPictureBox2Ctl != null)
                {
                    emojiPictureBox2Ctl.Click -= obj;
                }

                emojiPictureBox2 = value;
                emojiPictureBox2Ctl = emojiPictureBox2;
                if (emojiPictureBox2Ctl != null)
                {
                    emojiPictureBox2Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox1
        {
            get
            {
                return emojiPictureBox1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox1Ctl = emojiPictureBox1;
                if (emojiPictureBox1Ctl != null)
                {
                    emojiPictureBox1Ctl.Click -= obj;
                }

                emojiPictureBox1 = value;
                emojiPictureBox1Ctl = emojiPictureBox1;
                if (emojiPictureBox1Ctl != null)
                {
                    emojiPictureBox1Ctl.Click += obj;
                }
            }
        }

        internal virtual PictureBox EmojiPictureBox0
        {
            get
            {
                return emojiPictureBox0;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = EmojiPictureBox_Click;
                PictureBox emojiPictureBox0Ctl = emojiPictureBox0;
                if (emojiPictureBox0Ctl != null)
                {
                    emojiPictureBox0Ctl.Click -= obj;
                }

                emojiPictureBox0 = value;
                emojiPictureBox0Ctl = emojiPictureBox0;
                if (emojiPictureBox0Ctl != null)
                {
                    emojiPictureBox0Ctl.Click += obj;
                }
            }
        }

        internal virtual Button Button3
        {
            get
            {
                return _Button3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Button3_Click_2;
                Button button3Ctl = _Button3;
                if (button3Ctl != null)
                {
                    button3Ctl.Click -= obj;
                }

                _Button3 = value;
                button3Ctl = _Button3;
                if (button3Ctl != null)
                {
                    button3Ctl.Click += obj;
                }
            }
        }

        internal virtual NumericUpDown NABuffer
        {
            get
            {
                return _NABuffer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = NABuffer_ValueChanged;
                NumericUpDown nABufferCtl = _NABuffer;
                if (nABufferCtl != null)
                {
                    nABufferCtl.ValueChanged -= obj;
                }

                _NABuffer = value;
                nABufferCtl = _NABuffer;
                if (nABufferCtl != null)
                {
                    nABufferCtl.ValueChanged += obj;
                }
            }
        }

        internal virtual Label Label11
        {
            get
            {
                return _Label11;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label11 = value;
            }
        }

        internal virtual NumericUpDown NSperSec
        {
            get
            {
                return _NSperSec;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = NSperSec_ValueChanged;
                NumericUpDown nSperSecCtl = _NSperSec;
                if (nSperSecCtl != null)
                {
                    nSperSecCtl.ValueChanged -= obj;
                }

                _NSperSec = value;
                nSperSecCtl = _NSperSec;
                if (nSperSecCtl != null)
                {
                    nSperSecCtl.ValueChanged += obj;
                }
            }
        }

        internal virtual Label Label12
        {
            get
            {
                return _Label12;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label12 = value;
            }
        }

        internal virtual GroupBox GHistoryI
        {
            get
            {
                return _GHistoryI;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GHistoryI = value;
            }
        }

        internal virtual DataGridView DGHistory
        {
            get
            {
                return _DGHistory;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DGHistory = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Column2
        {
            get
            {
                return _Column2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Column2 = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Column3
        {
            get
            {
                return _Column3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Column3 = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Column4
        {
            get
            {
                return _Column4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Column4 = value;
            }
        }

        internal virtual Button Button4
        {
            get
            {
                return _Button4;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Button4_Click;
                Button button4Ctl = _Button4;
                if (button4Ctl != null)
                {
                    button4Ctl.Click -= obj;
                }

                _Button4 = value;
                button4Ctl = _Button4;
                if (button4Ctl != null)
                {
                    button4Ctl.Click += obj;
                }
            }
        }

        internal virtual Label Label28
        {
            get
            {
                return _Label28;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label28 = value;
            }
        }

        internal virtual Button BDallowed
        {
            get
            {
                return _BDallowed;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _BDallowed = value;
            }
        }

        internal virtual Button BVallowed
        {
            get
            {
                return _BVallowed;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _BVallowed = value;
            }
        }

        internal virtual Button Baallowed
        {
            get
            {
                return _Baallowed;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Baallowed = value;
            }
        }

        internal virtual Label Label24
        {
            get
            {
                return _Label24;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label24 = value;
            }
        }

        internal virtual Label Label30
        {
            get
            {
                return _Label30;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label30 = value;
            }
        }

        internal virtual Label Label31
        {
            get
            {
                return _Label31;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label31 = value;
            }
        }
    }
}
