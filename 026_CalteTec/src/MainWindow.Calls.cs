using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using BravoTro;
using CalteTec.My.Resources;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace CalteTec
{
    public partial class MainWindow
    {
        private delegate void UiCallback();

        // Ports the call server gave this call: caller media, called media (caller + 1), control.
        // Data goes on caller + 3 for the caller and caller + 4 for the called side.
        private RENVOTECStatusLIne.Server_Ports callports;

        /// <summary>
        /// One camera frame on its way out: sent to the other side, or written to the recording.
        /// </summary>
        private class FrameSender
        {
            public MainWindow owner;
            public byte[] frameData;

            public void SendFrame()
            {
                if (owner.renvotec is not null)
                {
                    owner.renvotec.Send_Frame(frameData, 1);
                    owner.Tframesent.Text = owner.renvotec.framenumber.ToString();
                }
            }

            public void RecordFrame()
            {
                if (owner.rxp is not null)
                {
                    owner.rxp.Record_Frame(frameData, 1);
                }
            }
        }

        /// <summary>
        /// Fills the device lists, takes the server addresses from the settings file when it names
        /// them (the addresses in the form stay the defaults) and shows the login view.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string setting = ConfigurationManager.AppSettings["XServer"];
            if (!string.IsNullOrEmpty(setting))
            {
                Txserverip.Text = setting;
            }
            setting = ConfigurationManager.AppSettings["SipServer"];
            if (!string.IsNullOrEmpty(setting))
            {
                TsipServerip.Text = setting;
            }
            setting = ConfigurationManager.AppSettings["MusicServer"];
            if (!string.IsNullOrEmpty(setting))
            {
                mp3server = setting;
            }

            jpgstream = new List<byte>();
            pcm = new List<byte>();
            CBCamera.Items.Clear();
            CBCamera.Items.Add("Camera 0");
            CBMic.Items.Clear();
            foreach (var d in LumiSoft.Media.Wave.WaveIn.Devices)
            {
                CBMic.Items.Add(d.Name);
            }
            CBout.Items.Clear();
            foreach (var d in LumiSoft.Media.Wave.WaveOut.Devices)
            {
                CBout.Items.Add(d.Name);
            }
            CBCamera.SelectedIndex = 0;
            CBMic.SelectedIndex = 0;
            CBout.SelectedIndex = 0;

            int n;
            for (n = 0; n <= 13; n++)
            {
                ((PictureBox)GEmojis.Controls["EmojiPictureBox" + n.ToString()]).Image = DrawMessage.emoji(n);
            }

            AllowDrop = true;
            BCommand.Enabled = false;
            setfullgroupview(FULL_GROUPBOX.NONE);
            SetleftGroupView(LEFT_GROUP_BOX.LOGIN);
            setRightGroupView(RIGHT_GROUPBOX.PHONE);
            PImage.Image = Resources.LavaLogo;
            cs = CALL_STATUS.IDLE;
            setcallbuttons();
        }

        private void Form1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// A file dropped on the window goes to the other side over the data link of the call.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e)
        {
            var files = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (files != null && files.Length > 0)
            {
                sendfile(files[0]);
            }
        }

        private void sendfile(string filename)
        {
            if (dxp is null)
            {
                MessageBox.Show(this, "No call to send the file on.", "Send File", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            PFProgress.Value = 0;
            PDragDrop.Image = DrawMessage.draw_message(Path.GetFileName(filename), 0);
            // frametype 3 marks a file
            dxp.Send_Frame(File.ReadAllBytes(filename), 3, Path.GetFileName(filename));
        }

        /// <summary>
        /// A whole file from the other side: stored in destFolder under its own name and listed in
        /// the remote file view (Get File).
        /// </summary>
        private void receivedata(int id, byte[] b, int h, string f)
        {
            string name = Path.GetFileName(string.IsNullOrEmpty(f) ? "received.bin" : f);
            File.WriteAllBytes(destFolder + name, b);
            Invoke(new UiCallback(delegate
            {
                PFProgress.Value = 100;
                PDragDrop.Image = DrawMessage.draw_message(name, 1);
                if (!TVRemote.Nodes.ContainsKey(name))
                {
                    TVRemote.Nodes.Add(name, name);
                }
            }));
        }

        private void fileprogress(int h)
        {
            Invoke(new UiCallback(delegate { PFProgress.Value = Math.Max(0, Math.Min(100, h)); }));
        }

        /// <summary>
        /// This side's line status on the call's control port: 1 calling/ringing, 3 answered,
        /// 9 hung up.
        /// </summary>
        private void setstatus(int st)
        {
            if (lc is not null)
            {
                lc.setstatus(st, Iamcaller ? RENVOTECStatusLIne.Caller.LOCAL : RENVOTECStatusLIne.Caller.REMOTE);
            }
        }

        private void setline(object t)
        {
            var s = (int[])t;
            TCallerStatus.Text = s[0].ToString();
            TcalledStatus.Text = s[1].ToString();
        }

        private void lineupdate(RENVOTECStatusLIne.Line_Status callerstatus, RENVOTECStatusLIne.Line_Status calledstatus)
        {
            if (!Conversions.ToBoolean(closing))
            {
                BeginInvoke(new setlineCallback(setline), new object[] { new int[] { (int)callerstatus, (int)calledstatus } });
            }
        }

        private void assignedports(RENVOTECStatusLIne.Server_Ports a)
        {
            callports = a;
            myport = a.caller_port + 3;
            lc.Control_Service_Start(a.control_port, sip, servicetype);
            setstatus(1);
        }

        /// <summary>
        /// Answers of the call server's token port: "TOKEN:user" while nothing waits, or
        /// "CALL:caller:callerport:controlport:servicetype" when somebody calls this user.
        /// </summary>
        private void returntoken(string token)
        {
            var t = Strings.Split(token, ":");
            if (t.Length >= 5 && t[0] == "CALL")
            {
                Invoke(new UiCallback(delegate
                {
                    if (cs != CALL_STATUS.IDLE || lc is not null && !lc.disposing)
                    {
                        return;
                    }
                    Iamcaller = false;
                    ruser = t[1];
                    Truser.Text = t[1];
                    LCallerid.Text = t[1];
                    callports.caller_port = Conversions.ToInteger(t[2]);
                    callports.called_port = callports.caller_port + 1;
                    callports.control_port = Conversions.ToInteger(t[3]);
                    myport = callports.caller_port + 4;
                    lc = new RENVOTECStatusLIne();
                    lc.Line_Update += lineupdate;
                    lc.Control_Service_Start(callports.control_port, sip, Conversions.ToInteger(t[4]));
                    setstatus(1);
                    inserthistory("in");
                }));
            }
        }

        /// <summary>
        /// The command button: calls the user in TtoCall, answers a ringing call, or hangs up.
        /// </summary>
        private void Button5_Click_1(object sender, EventArgs e)
        {
            switch (cs)
            {
                case CALL_STATUS.IDLE:
                    if (Operators.CompareString(TtoCall.Text.Trim(), "", false) == 0)
                    {
                        return;
                    }
                    Iamcaller = true;
                    answered = false;
                    ruser = TtoCall.Text.Trim();
                    luser = TLuser.Text;
                    Truser.Text = ruser;
                    LCallerid.Text = ruser;
                    sip = IPAddress.Parse(TsipServerip.Text);
                    lc = new RENVOTECStatusLIne();
                    lc.Assigned_Ports += assignedports;
                    lc.Line_Update += lineupdate;
                    lc.getxServerPorts(sip, luser, ruser, servicetype);
                    cs = CALL_STATUS.CONNECTING;
                    inserthistory("out");
                    setcallbuttons();
                    break;
                case CALL_STATUS.CALLING:
                    if (!Iamcaller)
                    {
                        setstatus(3);
                    }
                    else
                    {
                        hangup();
                    }
                    break;
                case CALL_STATUS.CONNECTING:
                case CALL_STATUS.ANSWERED:
                case CALL_STATUS.ON_HOLD:
                case CALL_STATUS.OFF_HOLD:
                    hangup();
                    break;
            }
        }

        /// <summary>
        /// Both sides reach here once the called side answers: media, data link, camera and
        /// microphone start and the line goes to 3.
        /// </summary>
        private void callanswered()
        {
            setstatus(3);
            mtu = Conversions.ToInteger(MtuBox.Text);
            int st = (Caudio.Checked ? 2 : 0) + (CVideo.Checked ? 1 : 0);
            renvotec = new PacketFactory();
            renvotec.Set_Factory_Ports(Iamcaller ? callports.caller_port : callports.called_port, xip, mtu, (PacketFactory.Service_Type)st);
            renvotec.Factory_Start();
            renvotec.setservicetype((PacketFactory.Service_Type)st);
            renvotec.setaudiosync(Convert.ToInt32(NASync.Value));
            renvotec.newfactory.queuesize = Convert.ToInt32(Nquesize.Value);
            renvotec.Receive_Frame += Receivenewframe;
            renvotec.Receive_a_Frame += receiveaudio;

            Button2_Click_1(this, EventArgs.Empty);
            dxp.localmodemupdate += ForwardModemStatus;
            dxp.File_Progress += fileprogress;

            cameraon = true;
            initializecam();
            if (!micstarted)
            {
                startmic();
            }
            setcallserviceleds(st);
        }

        /// <summary>
        /// The service lamps: audio, video and data, from a PacketFactory service type (0 = none).
        /// </summary>
        private void setcallserviceleds(int st)
        {
            var s = (PacketFactory.Service_Type)st;
            bool a = s == PacketFactory.Service_Type.AUDIO_ONLY | s == PacketFactory.Service_Type.VIDEO_AND_AUDIO | s == PacketFactory.Service_Type.VIDEO_AND_AUDIO_AND_DATA;
            bool v = s == PacketFactory.Service_Type.VIDEO_ONLY | s == PacketFactory.Service_Type.VIDEO_AND_AUDIO | s == PacketFactory.Service_Type.VIDEO_AND_AUDIO_AND_DATA;
            bool d = st != 0 & dxp is not null;
            LAService.BackColor = a ? Color.Green : Color.Black;
            LVService.BackColor = v ? Color.Green : Color.Black;
            LDService.BackColor = d ? Color.Green : Color.Black;
        }

        /// <summary>
        /// The data-link lamps follow the local modem state of the DataFactory.
        /// </summary>
        private void lmodemstat(DataFactory.modemstatus s)
        {
            UiCallback setleds = delegate
            {
                LLDIdle.BackColor = s == DataFactory.modemstatus.MODEM_IDLE ? Color.Green : Color.Black;
                LLDBusy.BackColor = s == DataFactory.modemstatus.MODEM_BUSY ? Color.Yellow : Color.Black;
                LLDReady.BackColor = s == DataFactory.modemstatus.MODEM_DATA_READY ? Color.Blue : Color.Black;
                LLDerror.BackColor = s == DataFactory.modemstatus.MODEM_DATA_ERROR ? Color.Red : Color.Black;
            };
            if (InvokeRequired)
            {
                BeginInvoke(setleds);
            }
            else
            {
                setleds();
            }
        }

        private void RingerT_Tick(object sender, EventArgs e)
        {
            LCallStatus.ForeColor = LCallStatus.ForeColor == Color.Red ? Color.White : Color.Red;
            if (Conversions.ToBoolean(autoanswer) && !Iamcaller && cs == CALL_STATUS.CALLING)
            {
                setstatus(3);
            }
        }

        private void Bautoanswer_Click(object sender, EventArgs e)
        {
            autoanswer = !Conversions.ToBoolean(autoanswer);
            Bautoanswer.BackColor = Conversions.ToBoolean(autoanswer) ? Color.DarkGreen : Color.Black;
        }

        private void LMute_Click(object sender, EventArgs e)
        {
            micoff = !micoff;
            LMute.BackColor = micoff ? Color.Red : Color.Black;
        }

        /// <summary>
        /// Starts or stops a recorded message: camera frames and microphone audio go into a
        /// RENVOTECRecordFactory, written to destFolder as Vid.mms on stop.
        /// </summary>
        private void recordstartstop()
        {
            if (!videorecording)
            {
                rxp = new RENVOTECRecordFactory();
                rxp.setdestdirectory(destFolder);
                videorecording = true;
                BVrecord.BackColor = Color.DarkRed;
                recordwave = new LumiSoft.Media.Wave.WaveIn(LumiSoft.Media.Wave.WaveIn.Devices[CBMic.SelectedIndex], 8000, 16, 1, 320);
                recordwave.BufferFull += recordaudio;
                recordwave.Start();
                cameraon = true;
                initializecam();
            }
            else
            {
                videorecording = false;
                BVrecord.BackColor = Color.Black;
                recordwave.Stop();
                recordwave.Dispose();
                camtimer.Dispose();
                cam.Dispose();
                cameraon = cs == CALL_STATUS.ANSWERED;
                rxp.close_stream();
                rxp.Factory_Stop();
            }
        }

        private void recordaudio(byte[] b)
        {
            if (videorecording)
            {
                rxp.Record_Frame(b, 2);
            }
        }

        /// <summary>
        /// Replays a recorded message: pictures to the receive window, sound to wout.
        /// </summary>
        private void play_file(byte[] b)
        {
            var player = new RENVOTECRecordFactory();
            player.Receive_Frame += (byte[] f) => Invoke(new setimage(a0 => ShowImage((byte[])a0)), f);
            player.Receive_a_Frame += (byte[] a) => wout.Play(a, 0, a.Length);
            try
            {
                player.play_file(b);
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Console.WriteLine("Replay stopped: " + ex.Message);
                ProjectData.ClearProjectError();
            }
            Invoke(new UiCallback(delegate { IdleTimer.Start(); }));
        }

        private void BVrecord_Click(object sender, EventArgs e)
        {
            setRightGroupView(RIGHT_GROUPBOX.VIDEIO);
            recordstartstop();
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            Bmms_Click(sender, e);
        }

        /// <summary>
        /// Picks a random track of the music server, shows it in the play list and plays it.
        /// </summary>
        private void getremotemp3()
        {
            if (Conversions.ToBoolean(gettingmp3))
            {
                return;
            }
            gettingmp3 = true;
            try
            {
                if (masterx == 0)
                {
                    loadmp3s();
                }
                if (masterx == 0)
                {
                    LServerMode.Text = "No music server";
                    return;
                }
                var track = (object[])getanmp3(mp3Slots[GetRandom(0, masterx)]);
                if (track[0] is null)
                {
                    return;
                }
                setRightGroupView(RIGHT_GROUPBOX.MEDIA);
                DGPlayList.Rows.Insert(0, Conversions.ToString(track[2]) + " - " + Conversions.ToString(track[3]));
                if (track[1] is not null)
                {
                    try
                    {
                        PImage.Image = Image.FromStream(new MemoryStream((byte[])track[1]));
                    }
                    catch (Exception ex)
                    {
                        ProjectData.SetProjectError(ex);
                        ProjectData.ClearProjectError();
                    }
                }
                try
                {
                    playmp3((byte[])track[0]);
                    LServerMode.Text = Conversions.ToString(track[2]);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    LServerMode.Text = "No audio output";
                    Console.WriteLine("MP3 playback failed: " + ex.Message);
                    ProjectData.ClearProjectError();
                }
            }
            finally
            {
                gettingmp3 = false;
            }
        }

        /// <summary>
        /// Sends the text in Tmessage to the user in Tto through the call server's message port
        /// and keeps it in the local store.
        /// </summary>
        private void sendtextmessage()
        {
            if (Operators.CompareString(Tto.Text, "", false) == 0 || Operators.CompareString(Tmessage.Text, "", false) == 0 || xip is null)
            {
                return;
            }
            setupdb();
            insertmessage();
            rendPoint = new IPEndPoint(xip, 10000);
            byte[] b = Encoding.UTF8.GetBytes("MESSAGE:" + TLuser.Text + ":" + Tto.Text + ":" + Tmessage.Text);
            MControl.Send(b, b.Length, rendPoint);
            Tmessage.Clear();
        }

        private void Tmessage_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                sendtextmessage();
                fillmessagegrid();
            }
        }

        /// <summary>
        /// Enter in the To box opens the chat with that user.
        /// </summary>
        private void Tto_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                setfullgroupview(FULL_GROUPBOX.CHAT);
                fillchatgrid();
                TchatTxt.Select();
            }
        }

        private void TchatTxt_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                Tmessage.Text = TchatTxt.Text;
                sendtextmessage();
                TchatTxt.Clear();
                fillchatgrid();
            }
        }

        private void TtoCall_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return)
            {
                e.Handled = true;
                Button5_Click_1(sender, EventArgs.Empty);
            }
        }

        private void Truser_TextChanged(object sender, EventArgs e)
        {
            ruser = Truser.Text;
        }

        private void NASync_ValueChanged(object sender, EventArgs e)
        {
            if (renvotec is not null)
            {
                renvotec.setaudiosync(Convert.ToInt32(NASync.Value));
            }
        }

        private void NABuffer_ValueChanged(object sender, EventArgs e)
        {
            buffersize = Convert.ToInt32(NABuffer.Value);
        }

        private void NSperSec_ValueChanged(object sender, EventArgs e)
        {
            samplepersec = Convert.ToInt32(NSperSec.Value);
        }

        private void Button2_Click_2(object sender, EventArgs e)
        {
            SetleftGroupView(LEFT_GROUP_BOX.PREVIEW);
        }

        private void Button6_Click(object sender, EventArgs e)
        {
            SetleftGroupView(LEFT_GROUP_BOX.STATUS);
        }

        private void Button3_Click_2(object sender, EventArgs e)
        {
            SetleftGroupView(LEFT_GROUP_BOX.LOGIN);
        }

        /// <summary>
        /// Contacts: the phone view with the box for the xTel ID to call; Enter or CALL places the call.
        /// </summary>
        private void Button4_Click(object sender, EventArgs e)
        {
            if (GMessagesI.Visible || GChatI.Visible)
            {
                setfullgroupview(FULL_GROUPBOX.NONE);
                SetleftGroupView(LEFT_GROUP_BOX.PREVIEW);
            }
            setRightGroupView(RIGHT_GROUPBOX.PHONE);
            Lbackground.Visible = true;
            TtoCall.Visible = true;
            TtoCall.Select();
        }

        private void BFileExplorer_Click(object sender, EventArgs e)
        {
            SetleftGroupView(LEFT_GROUP_BOX.FILE_EXPLORER);
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            if (OFD.ShowDialog(this) == DialogResult.OK)
            {
                sendfile(OFD.FileName);
            }
        }

        private void ActionButton8_Click(object sender, EventArgs e)
        {
            setRightGroupView(RIGHT_GROUPBOX.MEDIA);
        }

        private void ActionButton9_Click(object sender, EventArgs e)
        {
            GEmojis.Visible = !GEmojis.Visible;
        }

        /// <summary>
        /// An emoji goes into the text being written as its code, {eN}.
        /// </summary>
        private void EmojiPictureBox_Click(object sender, EventArgs e)
        {
            string code = "{e" + ((PictureBox)sender).Name.Substring("EmojiPictureBox".Length) + "}";
            if (GChatI.Visible)
            {
                TchatTxt.AppendText(code);
            }
            else
            {
                Tmessage.AppendText(code);
            }
        }
    }

    /// <summary>
    /// Draws a chat or message line as a picture for the grids' image columns; {eN} codes are
    /// drawn as the emoji pictures. Mode 0 is outgoing (green), 1 incoming (salmon).
    /// </summary>
    internal static class DrawMessage
    {
        private static readonly Color[] emojicolours = {
            Color.Gold, Color.Orange, Color.Tomato, Color.HotPink, Color.MediumPurple, Color.SkyBlue, Color.MediumSeaGreen,
            Color.YellowGreen, Color.Khaki, Color.Coral, Color.Plum, Color.Turquoise, Color.SandyBrown, Color.LightSlateGray };
        private static readonly Bitmap[] emojis = new Bitmap[14];

        /// <summary>
        /// The emoji art is missing: each emoji is a plain coloured disc made here.
        /// </summary>
        public static Bitmap emoji(int n)
        {
            if (emojis[n] == null)
            {
                var b = new Bitmap(24, 24);
                using (var g = Graphics.FromImage(b))
                {
                    g.Clear(Color.Transparent);
                    using (var br = new SolidBrush(emojicolours[n]))
                    {
                        g.FillEllipse(br, 1, 1, 22, 22);
                    }
                }
                emojis[n] = b;
            }
            return emojis[n];
        }

        public static Bitmap draw_message(string message, int mode)
        {
            var font = new Font(FontFamily.GenericSansSerif, 9f);
            var colour = mode == 0 ? Color.LightGreen : Color.FromArgb(250, 180, 160);
            var parts = System.Text.RegularExpressions.Regex.Split(message ?? "", @"(\{e(?:[0-9]|1[0-3])\})");
            var b = new Bitmap(540, 26);
            using (var g = Graphics.FromImage(b))
            using (var br = new SolidBrush(colour))
            {
                g.Clear(Color.FromArgb(32, 32, 32));
                float x = 2f;
                foreach (var p in parts)
                {
                    if (p.StartsWith("{e") && p.EndsWith("}"))
                    {
                        g.DrawImage(emoji(Conversions.ToInteger(p.Substring(2, p.Length - 3))), x, 1f, 24f, 24f);
                        x += 26f;
                    }
                    else if (p.Length > 0)
                    {
                        g.DrawString(p, font, br, x, 5f);
                        x += g.MeasureString(p, font).Width;
                    }
                }
            }
            return b;
        }
    }
}
