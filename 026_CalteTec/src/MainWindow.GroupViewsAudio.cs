using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Emgu.CV;
using Emgu.CV.CvEnum;
using Emgu.CV.Structure;
using JCS;
using LumiSoft.Media.Wave;
using LumiSoft.Net.Codec;
using Mono.Data.Sqlite;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using NAudio.Wave;

namespace CalteTec
{
    public partial class MainWindow : Form
    {
        internal virtual ColumnButtonRenderer ColumnButtonRenderer1
        {
            get
            {
                return _ColumnButtonRenderer1;
            }

            // Synchronized setters lock on the form instance, so property sets on this form run
            // one at a time.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ColumnButtonRenderer1 = value;
            }
        }

        internal virtual GroupBox GCallServices
        {
            get
            {
                return _GCallServices;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GCallServices = value;
            }
        }

        internal virtual Label LDService
        {
            get
            {
                return _LDService;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LDService = value;
            }
        }

        internal virtual Label LVService
        {
            get
            {
                return _LVService;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LVService = value;
            }
        }

        internal virtual Label LAService
        {
            get
            {
                return _LAService;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LAService = value;
            }
        }

        internal virtual Label Label25
        {
            get
            {
                return _Label25;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label25 = value;
            }
        }

        internal virtual Label Label26
        {
            get
            {
                return _Label26;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label26 = value;
            }
        }

        internal virtual Label Label27
        {
            get
            {
                return _Label27;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label27 = value;
            }
        }

        internal virtual Label Label33
        {
            get
            {
                return _Label33;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label33 = value;
            }
        }

        internal virtual Label Label35
        {
            get
            {
                return _Label35;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label35 = value;
            }
        }

        internal virtual Label Label32
        {
            get
            {
                return _Label32;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label32 = value;
            }
        }

        internal virtual Label Label29
        {
            get
            {
                return _Label29;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label29 = value;
            }
        }

        internal virtual ToggleSwitch TSCodec
        {
            get
            {
                return _TSCodec;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TSCodec = value;
            }
        }

        internal virtual Label LServerMode
        {
            get
            {
                return _LServerMode;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LServerMode = value;
            }
        }

        internal virtual ToggleSwitch TGMusicServer
        {
            get
            {
                return _TGMusicServer;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TGMusicServer = value;
            }
        }

        internal virtual Button Bstartmp3
        {
            get
            {
                return _Bstartmp3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Unhooks the handler from the old button before hooking the new one, so swapping
                // the control leaves no duplicate or stale subscription.
                EventHandler obj = BGrabRmp3_Click;
                Button bstartmp3 = _Bstartmp3;
                if (bstartmp3 != null)
                {
                    bstartmp3.Click -= obj;
                }

                _Bstartmp3 = value;
                bstartmp3 = _Bstartmp3;
                if (bstartmp3 != null)
                {
                    bstartmp3.Click += obj;
                }
            }
        }

        internal virtual Button BstopMp3
        {
            get
            {
                return _BstopMp3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = BstopMp3_Click;
                Button bstopMp = _BstopMp3;
                if (bstopMp != null)
                {
                    bstopMp.Click -= obj;
                }

                _BstopMp3 = value;
                bstopMp = _BstopMp3;
                if (bstopMp != null)
                {
                    bstopMp.Click += obj;
                }
            }
        }

        internal virtual Button Bnextmp3
        {
            get
            {
                return _Bnextmp3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = Bnextmp3_Click;
                Button bnextmp = _Bnextmp3;
                if (bnextmp != null)
                {
                    bnextmp.Click -= obj;
                }

                _Bnextmp3 = value;
                bnextmp = _Bnextmp3;
                if (bnextmp != null)
                {
                    bnextmp.Click += obj;
                }
            }
        }

        internal virtual Label Label34
        {
            get
            {
                return _Label34;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label34 = value;
            }
        }

        internal virtual Label Label36
        {
            get
            {
                return _Label36;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label36 = value;
            }
        }

        internal virtual ToggleSwitch TGScreen
        {
            get
            {
                return _TGScreen;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same unhook-then-hook order as the button setters, here for CheckedChanged.
                ToggleSwitch.CheckedChangedDelegate obj = TGScreen_CheckedChanged;
                ToggleSwitch tgScreen = _TGScreen;
                if (tgScreen != null)
                {
                    tgScreen.CheckedChanged -= obj;
                }

                _TGScreen = value;
                tgScreen = _TGScreen;
                if (tgScreen != null)
                {
                    tgScreen.CheckedChanged += obj;
                }
            }
        }

        /// <summary>
        /// NONE hides both panels. Every other value shows exactly one.
        /// </summary>
        private void setfullgroupview(FULL_GROUPBOX groupon)
        {
            switch (groupon)
            {
                case FULL_GROUPBOX.NONE:
                    GMessagesI.Visible = false;
                    GChatI.Visible = false;
                    break;
                case FULL_GROUPBOX.MESSAGE:
                    GMessagesI.Visible = true;
                    GChatI.Visible = false;
                    break;
                case FULL_GROUPBOX.CHAT:
                    GMessagesI.Visible = false;
                    GChatI.Visible = true;
                    break;
            }
        }


        /// <summary>
        /// NONE hides all three panels. Every other value shows exactly one.
        /// </summary>
        private void setRightGroupView(RIGHT_GROUPBOX groupon)
        {
            switch (groupon)
            {
                case RIGHT_GROUPBOX.NONE:
                    GPhoneInterface.Visible = false;
                    GVideoInterface.Visible = false;
                    GMediaPlayer.Visible = false;
                    break;
                case RIGHT_GROUPBOX.PHONE:
                    GPhoneInterface.Visible = true;
                    GVideoInterface.Visible = false;
                    GMediaPlayer.Visible = false;
                    break;
                case RIGHT_GROUPBOX.VIDEIO:
                    GPhoneInterface.Visible = false;
                    GVideoInterface.Visible = true;
                    GMediaPlayer.Visible = false;
                    break;
                case RIGHT_GROUPBOX.MEDIA:
                    GPhoneInterface.Visible = false;
                    GVideoInterface.Visible = false;
                    GMediaPlayer.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// NONE hides all five panels. Every other value shows exactly one.
        /// </summary>
        private void SetleftGroupView(LEFT_GROUP_BOX Groupon)
        {
            switch (Groupon)
            {
                case LEFT_GROUP_BOX.NONE:
                    GFileExplorer.Visible = false;
                    GStatusBox.Visible = false;
                    GPreview.Visible = false;
                    GLoginBox.Visible = false;
                    GHistoryI.Visible = false;
                    break;
                case LEFT_GROUP_BOX.FILE_EXPLORER:
                    GFileExplorer.Visible = true;
                    GStatusBox.Visible = false;
                    GPreview.Visible = false;
                    GLoginBox.Visible = false;
                    // The file explorer is also moved to the top-left corner when shown.
                    GFileExplorer.Location = new Point(0, 0);
                    GHistoryI.Visible = false;
                    break;
                case LEFT_GROUP_BOX.STATUS:
                    GFileExplorer.Visible = false;
                    GStatusBox.Visible = true;
                    GPreview.Visible = false;
                    GLoginBox.Visible = false;
                    GHistoryI.Visible = false;
                    break;

                case LEFT_GROUP_BOX.PREVIEW:
                    GFileExplorer.Visible = false;
                    GStatusBox.Visible = false;
                    GPreview.Visible = true;
                    GLoginBox.Visible = false;
                    GHistoryI.Visible = false;
                    break;
                case LEFT_GROUP_BOX.LOGIN:
                    GFileExplorer.Visible = false;
                    GStatusBox.Visible = false;
                    GPreview.Visible = false;
                    GLoginBox.Visible = true;
                    GHistoryI.Visible = false;
                    break;

                case LEFT_GROUP_BOX.HISTORY:
                    GFileExplorer.Visible = false;
                    GStatusBox.Visible = false;
                    GPreview.Visible = false;
                    GLoginBox.Visible = false;
                    GHistoryI.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// pcm keeps every received buffer until writeaudiotofile. It is never trimmed here.
        /// </summary>
        private void recordaudiostream(byte[] b)
        {
            pcm.AddRange(b);
        }

        private void writeaudiotofile()
        {
            // Raw bytes with no header. destFolder is joined directly, so it must end with a path
            // separator.
            File.WriteAllBytes($"{destFolder}audio.cas", pcm.ToArray());
        }

        private void addemptyframes()
        {
            // Writes a response-style header and one multipart part with Content-Length 0 and no
            // image bytes. recordjpgstream adds these after every real frame.
            string boundery = "HTTP/1.1 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=--boundary\r\n";
            jpgstream.AddRange(Encoding.ASCII.GetBytes(boundery));
            var OutputStringBuilder = new StringBuilder();
            OutputStringBuilder.AppendLine(); // empty line
            OutputStringBuilder.AppendLine("--boundary");
            OutputStringBuilder.AppendLine("Content-Type: image/jpeg");
            OutputStringBuilder.AppendLine("Content-Length: 0");
            OutputStringBuilder.AppendLine();
            // finnish output header
            jpgstream.AddRange(Encoding.ASCII.GetBytes(OutputStringBuilder.ToString()));
            jpgstream.AddRange(Encoding.ASCII.GetBytes("\r\n"));
        }

        /// <summary>
        /// Appends one frame to jpgstream as a multipart part: a response-style header, the
        /// boundary, part headers with the byte count, the encoded image and CRLF. Disposes image,
        /// so the caller must not use it afterwards.
        /// </summary>
        private void recordjpgstream(Image image)
        {
            var converter = new ImageConverter();
            string boundery = "HTTP/1.1 200 OK\r\nContent-Type: multipart/x-mixed-replace; boundary=--boundary\r\n";
            jpgstream.AddRange(Encoding.ASCII.GetBytes(boundery));
            // A null result is written as Content-Length 0.
            byte[] shareBytes = converter.ConvertTo(image, typeof(byte[])) as byte[];
            var OutputStringBuilder = new StringBuilder();
            OutputStringBuilder.AppendLine(); // empty line
            OutputStringBuilder.AppendLine("--boundary");
            OutputStringBuilder.AppendLine("Content-Type: image/jpeg");
            OutputStringBuilder.AppendLine("Content-Length: " + (shareBytes?.Length ?? 0).ToString());
            OutputStringBuilder.AppendLine();
            // finnish output header
            jpgstream.AddRange(Encoding.ASCII.GetBytes(OutputStringBuilder.ToString()));
            jpgstream.AddRange(shareBytes);
            jpgstream.AddRange(Encoding.ASCII.GetBytes("\r\n"));
            image.Dispose();
            // The loop runs for k = 0..30, so every real frame is followed by 31 empty parts.
            int k = 0;
            do
            {
                addemptyframes();
                checked
                {
                    ++k;
                }
            }
            while (k <= 30);
        }

        private void writemjpegtofile()
        {
            byte[] b = jpgstream.ToArray();
            // destFolder is joined directly, so it must end with a path separator.
            File.WriteAllBytes($"{destFolder}Vid.mjpeg", b);
        }

        private void startmic()
        {
            // The value from buffersize is overwritten at once, so capture always uses 320-byte
            // buffers: 160 16-bit mono samples, 20 ms at 8000 Hz. The Speex and G.711 paths below
            // rely on this size.
            int BUFFER_SIZE = buffersize;
            BUFFER_SIZE = 320;
            // Only the input list is checked here; CBout.SelectedIndex is used as given.
            if (CBMic.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Please select input device !", "Error:", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            else
            {
                this.m_pWaveOut = new LumiSoft.Media.Wave.WaveOut(LumiSoft.Media.Wave.WaveOut.Devices[(int)this.CBout.SelectedIndex], samplepersec, 16, 1);
                // Capture is fixed at 8000 Hz, 16-bit, mono. Playback uses samplepersec instead.
                this.m_pWaveIn = new LumiSoft.Media.Wave.WaveIn(LumiSoft.Media.Wave.WaveIn.Devices[(int)this.CBMic.SelectedIndex], 8000, 16, 1, BUFFER_SIZE);
                this.m_pWaveIn.BufferFull += this.m_pWaveIn_BufferFull;
                this.m_pWaveIn.Start();
                this.micstarted = true;

                enc = new SpeexWrapper.SpeexCodec();
                // 320 / 2 = 160 samples per Speex frame, matching one capture buffer.
                int _period = (int)Math.Round(BUFFER_SIZE / 2.0);
                enc.InitEncoder(_period, BUFFER_SIZE, 8);
                dec = new SpeexWrapper.SpeexCodec();
                // The decoder frame of 160 samples matches the 160 samples the encoder takes from
                // each 320-byte buffer.
                dec.InitDecoder(true, 10, (int)Math.Round(BUFFER_SIZE / 2.0));
            }
        }

        /// <summary>
        /// Decodes one Speex frame into 160 samples and returns them as 320 bytes, in
        /// BitConverter's byte order. The output is always 320 bytes, whatever count DecodeFrame
        /// returns.
        /// </summary>
        private byte[] decodewspeex(byte[] b)
        {
            int bufffersize = 320;
            short[] outputArray = new short[(int)Math.Round((bufffersize / 2.0 - 1.0) + 1.0)];
            int x = this.dec.DecodeFrame(b, b.Length, outputArray);
            byte[] temparray = new byte[3];
            byte[] output = new byte[(bufffersize - 1) + 1];
            double loopTo = (bufffersize / 2.0 - 1.0);
            for (double i = 0.0d; i <= loopTo; i += 1.0d)
            {
                temparray = BitConverter.GetBytes(outputArray[(int)Math.Round(i)]);
                output[(int)Math.Round(i * 2.0)] = temparray[0];
                output[(int)Math.Round(i * 2.0 + 1.0)] = temparray[1];
            }
            return output;
        }

        /// <summary>
        /// The decoder choice must match the encoder choice in m_pWaveIn_BufferFull. If Truser
        /// starts with "+", both sides use mu-law; otherwise TSCodec picks A-law when checked and
        /// Speex when not.
        /// </summary>
        public void receiveaudio(byte[] buffer)
        {
            byte[] templ;
            // Mid returns an empty string for empty text, so an empty Truser takes the A-law/Speex
            // branch.
            if (string.Equals(Strings.Mid(Truser.Text, 1, 1), "+"))
            {
                templ = G711.Decode_uLaw(buffer, 0, buffer.Length);
                m_pWaveOut.Play(templ, 0, templ.Length);
            }
            else
            {
                if (TSCodec.Checked)
                {
                    templ = G711.Decode_aLaw(buffer, 0, buffer.Length);
                }
                else
                {
                    templ = decodewspeex(buffer);
                }
                m_pWaveOut.Play(templ, 0, templ.Length);
            }
        }

        /// <summary>
        /// Returns a rough level in dB, boxed as an int. It averages the unsigned 16-bit values
        /// between 501 and 9999. Example: a mean of 1000 gives 20 * log10(1000) = 60.
        /// </summary>
        private object getaudiodbs(byte[] b)
        {
            int tempvol = 0;
            int audioVol = 0;
            int DecibelVolume = 0;
            int countForAudio = 0;
            // Convert each pair of bytes to a sample value and sum it..
            try
            {
                // Reads offsets 0..638, so b needs at least 640 bytes. A shorter buffer throws
                // inside the loop; the catch below then leaves the result at 0.
                for (int i = 0; i <= 638; i += 2)
                {
                    tempvol = BitConverter.ToUInt16(b, i);
                    if (tempvol > 500 & tempvol < 10000)
                    {
                        audioVol = audioVol + tempvol;
                        countForAudio = countForAudio + 1;
                    }
                }

                // With no value in range, audioVol and countForAudio stay 0, both steps are
                // skipped and 0 is returned, so Log10(0) is never taken.
                if (audioVol > 0)
                {
                    audioVol = (int)Math.Round(audioVol / (double)countForAudio);
                }

                if (countForAudio > 0)
                {
                    DecibelVolume = (int)Math.Round(20d * Math.Log10(audioVol));
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception exception = ex;
                Debug.WriteLine("Stupid thing broke");
                ProjectData.ClearProjectError();
            }

            Debug.Print("DB = " + Conversions.ToString(DecibelVolume));
            return DecibelVolume;
        }

        /// <summary>
        /// Returns null while closing equals true; callers pass that straight to Send_Frame.
        /// Otherwise it encodes the first 320 bytes of buffer as 160 samples.
        /// </summary>
        private byte[] encodewithspeex(byte[] buffer)
        {
            byte[] ret = null;
            // The comparison resolves to object.Equals on the boxed values, so it matches only
            // when closing holds a boolean true.
            if (!string.Equals(RuntimeHelpers.GetObjectValue(closing), RuntimeHelpers.GetObjectValue(true)))
            {
                int bufferSize = 320;
                var samples = new short[(int)Math.Round((bufferSize / 2.0 - 1.0) + 1.0)];
                var modsample = new short[(int)Math.Round((bufferSize / 2.0 - 1.0) + 1.0)];
                double loopTo1 = bufferSize / 2.0 - 1.0;
                for (double i = 0.0d; i <= loopTo1; i += 1.0d)
                {
                    int num = (int)Math.Round(i * 2.0);
                    samples[(int)Math.Round(i)] = BitConverter.ToInt16(buffer, num);
                }

                var encodedbits = new byte[51];
                int encodedbytes = 0;
                try
                {
                    // If the encoder throws, encodedbytes stays 0 and a one-byte array is
                    // returned.
                    encodedbytes = this.enc.EncodeFrame(samples, encodedbits);
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    Exception exception1 = ex;
                    ProjectData.ClearProjectError();
                }
                // ret is one byte longer than the count EncodeFrame reports.
                ret = new byte[encodedbytes + 1];
                int loopTo2 = encodedbytes;
                for (int i2 = 0; i2 <= loopTo2; i2++)
                    ret[i2] = encodedbits[i2];
            }
            return ret;
        }

        /// <summary>
        /// Capture callback, run once per full 320-byte buffer.
        /// </summary>
        public void m_pWaveIn_BufferFull(byte[] b)
        {

            // While muted, nullbyte is sent in place of the captured buffer, so frames keep going
            // out.
            if (micoff)
            {
                b = nullbyte;
            }

            // Audio is sent only while the call's media is on and Caudio is checked. Captured
            // buffers are otherwise dropped.
            if (cameraon && Caudio.Checked)
            {
                byte[] sendbuffer;

                if (string.Equals(Strings.Mid(Truser.Text, 1, 1), "+"))
                {
                    sendbuffer = G711.Encode_uLaw(b, 0, b.Length);
                    // Frame type 2 marks audio. The same type is used whichever codec is picked.
                    renvotec.Send_Frame(sendbuffer, 2);
                }
                else
                {
                    if (TSCodec.Checked)
                    {
                        sendbuffer = G711.Encode_aLaw(b, 0, b.Length);
                    }
                    else
                    {
                        sendbuffer = encodewithspeex(b);
                    }
                    if (sendbuffer is not null) renvotec.Send_Frame(sendbuffer, 2);
                }
            }
        }

        /// <summary>
        /// Returns null when the bytes cannot be opened as MP3, so callers must check before Init.
        /// </summary>
        private static WaveStream CreateInputStream(byte[] mediacontent)
        {
            WaveStream m;
            try
            {
                m = new Mp3FileReader(new MemoryStream(mediacontent));
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                m = null;
                ProjectData.ClearProjectError();
            }
            return m;
        }

        /// <summary>
        /// Reuses the existing output device when there is one, creating it only on the first call.
        /// </summary>
        private void playmp3(byte[] myBytes)
        {
            if (this.waveOutDevice != null)
            {
                var pMain = CreateInputStream(myBytes);
                if (pMain != null)
                {
                    this.waveOutDevice.Init(pMain);
                }

                // Detached first, so the handler stays attached once however many tracks play.
                this.waveOutDevice.PlaybackStopped -= myplaybackstopped;
                this.waveOutDevice.PlaybackStopped += myplaybackstopped;
                this.waveOutDevice.Play();
            }
            else
            {
                this.waveOutDevice = new NAudio.Wave.WaveOut();
                var pMain = CreateInputStream(myBytes);
                if (pMain != null)
                {
                    this.waveOutDevice.Init(pMain);
                    this.waveOutDevice.PlaybackStopped += this.myplaybackstopped;
                    this.waveOutDevice.Play();
                }
            }
        }

        /// <summary>
        /// When a track ends, the next one is fetched, so tracks play one after another.
        /// </summary>
        public void myplaybackstopped(object sender, EventArgs e)
        {
            getremotemp3();
        }

        private void CloseWaveOut()
        {
        }

        private void initializecam()
        {
            camstarted = true;
            cam = new VideoCapture(CBCamera.SelectedIndex);
            // NFramerate's value is used as milliseconds for both the first delay and the period,
            // so a larger value means fewer frames. timerDelegate runs on a thread-pool thread.
            camtimer = new System.Threading.Timer(timerDelegate, null, Convert.ToInt32(NFramerate.Value), Convert.ToInt32(NFramerate.Value));
        }

        /// <summary>
        /// Sets the command button and status label from cs and whether this side placed the call.
        /// </summary>
        public void setcallbuttons()
        {
            if (Iamcaller)
            {
                switch (cs)
                {
                    case CALL_STATUS.IDLE:
                        BCommand.Text = "CALL";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.CONNECTING:
                        BCommand.Text = "PLEASE WAIT";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.CALLING:
                        BCommand.Text = "HANGUP";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.ANSWERED:
                        BCommand.Text = "HANGUP";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.ON_HOLD:
                        BCommand.Text = "HANGUP";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.HANGING_UP:
                        BCommand.Text = "Please WAIT";
                        LCallStatus.Text = cs.ToString();
                        break;
                }

                // Also covers statuses with no case above, such as OFF_HOLD, so the label always
                // shows cs for the caller.
                LCallStatus.Text = cs.ToString();
            }

            if (!Iamcaller)
            {
                switch (cs)
                {
                    case CALL_STATUS.IDLE:
                        BCommand.Text = "CALL";
                        LCallStatus.Text = cs.ToString();
                        break;
                    // For the called side, CONNECTING and OFF_HOLD leave the button and label as
                    // they are.
                    case CALL_STATUS.CONNECTING:
                        break;
                    case CALL_STATUS.CALLING:
                        BCommand.Text = "ANSWER";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.ANSWERED:
                        BCommand.Text = "HANGUP";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.ON_HOLD:
                        BCommand.Text = "HANGUP";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.HANGING_UP:
                        BCommand.Text = "Please WAIT";
                        LCallStatus.Text = cs.ToString();
                        break;
                    case CALL_STATUS.OFF_HOLD:
                        break;
                }
            }
        }

        /// <summary>
        /// Captures an area the size of the working area of the screen holding this window, copied
        /// from the screen origin. The result is scaled to 633x360.
        /// </summary>
        public Bitmap SaveScreen()
        {
            Rectangle bounds = Screen.FromHandle(this.Handle).WorkingArea;
            var bitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.CopyFromScreen(new Point(0, 0), new Point(0, 0), bounds.Size);
            }
            
            return new Bitmap(bitmap, new Size(633, 360));
        }

        public byte[] ConvertImageType(Bitmap Image)
        {
            var ms = new MemoryStream();
            var encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 50L);
            Image.Save(ms, ImageFormat.Jpeg);
            return ms.ToArray();
        }

        /// <summary>
        /// Runs on the camera timer thread. Frames are built only while CVideo is checked and
        /// cameraon is set.
        /// </summary>
        private void getvidoeframe()
        {
            var frameSender = new FrameSender();
            frameSender.owner = this;

            if (CVideo.Checked && cameraon)
            {
                try
                {
                    if (cam != null)
                    {
                        Image<Bgr, byte> img;
                        Mat pop = cam.QueryFrame();
                        if (pop != null)
                        {
                            img = pop.ToImage<Bgr, byte>();

                            // Every frame is sent at 430x320 whatever the camera resolution.
                            CvInvoke.Resize(img, img, new Size(430, 320), 0, 0, Inter.Linear);

                            // frameCount cycles 0..3, so one frame in four uses the full Nquality
                            // and the other three use half. Example: Nquality 75 gives 75, then
                            // 37.5, which Convert.ToInt32 rounds to even, 38.
                            if (frameCount == 0)
                            {
                                frameSender.frameData = img.ToJpegData(Convert.ToInt32(Nquality.Value));
                            }
                            else
                            {
                                frameSender.frameData = img.ToJpegData(Convert.ToInt32(decimal.Divide(Nquality.Value, new decimal(2))));
                            }

                            // Only the JPEG bytes are kept; the frame and its image release their memory here.
                            img.Dispose();
                            pop.Dispose();

                            frameCount = checked(frameCount + 1);
                            if (frameCount > 3)
                            {
                                frameCount = 0;
                            }

                            if (videorecording)
                            {
                                // While recording, the frame is recorded on the thread pool
                                // instead of being sent.
                                _ = Task.Run(new Action(frameSender.RecordFrame));
                            }
                            else
                            {
                                // Sending goes through Invoke, so it runs on the UI thread, and
                                // this timer thread waits for it.
                                _ = Invoke(new UiCallback(frameSender.SendFrame));
                            }

                            if (GPreview.Visible)
                            {
                                try
                                {
                                    // The preview shows the JPEG that was produced for this frame,
                                    // at its reduced quality.
                                    var imageStream = new MemoryStream(frameSender.frameData);
                                    _ = Invoke(new UiCallback(() => PImage.Image = Image.FromStream(imageStream)));
                                }
                                catch (Exception ex)
                                {
                                    ProjectData.SetProjectError(ex);
                                    Exception ex2 = ex;
                                    Debug.Print("Error writing to Pimage");
                                    ProjectData.ClearProjectError();
                                }
                            }
                        }
                        else
                        {
                            Console.WriteLine("CamPop was Nothing");
                        }
                    }
                    else
                    {
                        Console.WriteLine("Cam Error is Dead");
                    }
                }
                catch (Exception ex)
                {
                    ProjectData.SetProjectError(ex);
                    ProjectData.ClearProjectError();
                }
            }
        }

        private void ShowImage(byte[] b)
        {
            var memory = new MemoryStream(b);
            PReceiveImage.Image = Image.FromStream(memory);
        }

        /// <summary>
        /// Received frames are dropped unless cameraon is set. Invoke moves the display onto the UI
        /// thread because PReceiveImage is a control.
        /// </summary>
        private void Receivenewframe(byte[] b)
        {
            if (cameraon)
            {
                Invoke(new setimage(a0 => ShowImage((byte[])a0)), b);
            }
        }
    }
}
