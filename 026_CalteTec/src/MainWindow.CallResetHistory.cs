/*
 * Runs the call lifecycle and the local message and history store for the main window.
 * Button3_Click logs in: it parses the server addresses, creates the per-user SQLite file, and
 * starts the token and message listeners, whose callbacks write to that file and refresh the grids
 * on the UI thread. IdleTimer_Tick reads the caller and called status boxes on every tick and
 * moves cs through its states. On a hang-up status or a long mismatch it calls hangup or reset,
 * and both of those end in clearcall, which restores the idle view and restarts IdleTimer. The
 * fill methods load the database into the history, chat and message grids, and checkforesponses
 * overlays the latest reply on each message row. Every database path is built from TLuser.Text, so
 * the login handler locks that box.
 */
using CalteTec.My.Resources;
using LumiSoft.Media.Wave;
using LumiSoft.Net.Codec;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Mono.Data.Sqlite;
using BravoTro;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;


namespace CalteTec
{
    public partial class MainWindow
    {
        /// <summary>
        /// Returns the window to its idle state. It clears both status boxes, the number box and
        /// the images, sets cs to IDLE, updates the buttons and lamps, shows the logo and sets
        /// closing back to false. The same steps run first directly and then again through Invoke,
        /// which runs them on the thread that owns the form and waits until they finish.
        /// </summary>
        private void clearcall()
        {
            answered = false;
            PImage.Image = null;
            PReceiveImage.Image = null;
            TcalledStatus.Clear();
            TCallerStatus.Clear();
            TtoCall.Clear();
            BCommand.Text = "";
            cs = CALL_STATUS.IDLE;
            setcallbuttons();
            setcallserviceleds(0);
            Refresh();



            // hangup sets closing to true on entry, and clearing it here marks the end of the
            // teardown.
            closing = false;
            PImage.Image = Resources.LavaLogo;
            Invoke(new UiCallback(() =>
             {
                 answered = false;
                 PImage.Image = null;
                 PReceiveImage.Image = null;
                 TcalledStatus.Clear();
                 TCallerStatus.Clear();
                 TtoCall.Clear();
                 BCommand.Text = "";
                 cs = CALL_STATUS.IDLE;
                 setcallbuttons();
                 setcallserviceleds(0);
                 PImage.Image = Resources.LavaLogo;
                 PImage.Image = Resources.LavaLogo;
                 PImage.Image = Resources.LavaLogo;

                 closing = false;
             }));


            PImage.Image = Resources.LavaLogo;
            PImage.Image = Resources.LavaLogo;
            PImage.Image = Resources.LavaLogo;
            PImage.Image = Resources.LavaLogo;

            Refresh();

            // IdleTimer is stopped by both hangup and reset, so polling resumes only here. With cs
            // IDLE and both status boxes empty, the next tick reads both statuses as 0 and stays
            // idle.
            IdleTimer.Start();
        }



        /// <summary>
        /// Releases the camera timer and status line but leaves cam, dxp and renvotec as they are, then
        /// returns to idle. IdleTimer_Tick uses this when the sides stay apart before either
        /// reaches 3.
        /// </summary>
        private void reset()
        {
            // IPAddress.Parse throws FormatException on text that is not an address, and that
            // exception leaves reset before any timer or device is touched.
            xip = IPAddress.Parse(Txserverip.Text);
            xips = Txserverip.Text;

            sip = IPAddress.Parse(TsipServerip.Text);
            sips = TsipServerip.Text;

            // IdleTimer stays stopped during the teardown and is started again at the end of
            // clearcall.
            IdleTimer.Stop();
            Iamcaller = false;
            answered = false;
            cameraon = false;



            try
            {
                // camtimer is disposed but not set to null, so later null checks still see it. Any
                // exception is recorded and then cleared through ProjectData, which amounts to
                // ignoring it.
                if (camtimer is not null)
                {
                    camtimer.Dispose();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                ProjectData.ClearProjectError();
            }


            try
            {
                // lc has no null check. Any exception here, including one from a missing lc, is
                // swallowed so that clearcall still runs.
                Console.WriteLine("Stopping LineControl device");
                lc.Statusline_Stop();
                lc.Dispose();
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                ProjectData.ClearProjectError();
            }


            clearcall();
        }

        private void hangup()
        {
            
            // closing stays true for the whole teardown, and clearcall sets it back to false.
            closing = true;
            xip = IPAddress.Parse(Txserverip.Text);
            xips = Txserverip.Text;


            sip = IPAddress.Parse(TsipServerip.Text);
            sips = TsipServerip.Text;

            IdleTimer.Stop();
            // cs is set to HANGING_UP and the buttons and window are redrawn now, so that state
            // shows before the blocking Sleep calls below.
            cs = CALL_STATUS.HANGING_UP;
            // 9 is the same value that IdleTimer_Tick treats as a hang-up from either side.
            setstatus(9);
            setstatus(9);
            setstatus(9);
            setstatus(9);
            setstatus(9);
            setstatus(9);
            setcallbuttons();
            Refresh();
            Iamcaller = false;
            answered = false;
            cameraon = false;
        
            // Each device is stopped in its own try block, so a failure in one does not keep the
            // later ones from stopping, and the method still reaches clearcall.
            try
            {
                if (camtimer is not null)
                {
                    camtimer.Dispose();
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                ProjectData.ClearProjectError();
            }


            try
            {
                // Unlike camtimer, cam is not checked for null. A null cam throws and lands in the
                // catch, which prints the message.
                cam.Dispose();
            }
            catch (Exception ex3)
            {
                ProjectData.SetProjectError(ex3);
                Console.WriteLine("No Cam to dispose");
                ProjectData.ClearProjectError();

            }


            try
            {
                Console.WriteLine("Stopping DXP device");
                if (dxp is not null)
                {
                    dxp.Factory_Stop();
                    dxp.Dispose();
                    // Each stopped factory blocks this thread for one second. With both dxp and
                    // renvotec present, hangup holds the thread for about two seconds.
                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex4)
            {
                ProjectData.SetProjectError(ex4);
                Exception ex5 = ex4;
                ProjectData.ClearProjectError();
            }


            try
            {
               
                Console.WriteLine("Stopping RENVOTEC device");
                if (renvotec is not null)
                {
                    renvotec.Factory_Stop();
                    renvotec.Dispose();
                    Thread.Sleep(1000);
                }
            }
            catch (Exception ex6)
            {
                ProjectData.SetProjectError(ex6);
                Exception ex7 = ex6;
                ProjectData.ClearProjectError();
            }


            try
            {
                Console.WriteLine("Stopping LineControl device");
                lc.Statusline_Stop();

                lc.Dispose();
                Console.WriteLine("Disposing cam device");
            }
            catch (Exception ex8)
            {
                ProjectData.SetProjectError(ex8);
                Exception ex9 = ex8;
                ProjectData.ClearProjectError();
            }

            clearcall();
        }



        /// <summary>
        /// Handler for TK.Return_onlinestatus. Invoke runs the assignment on the thread that owns
        /// lstatus, so the label is never written from another thread.
        /// </summary>
        private void tokenstatus(string sstatus)
        {
            lstatus.Invoke(new UiCallback(delegate { lstatus.Text = sstatus; }));
        }

        /// <summary>
        /// Login handler. It reads the server addresses and MTU, prepares the database, starts
        /// IdleTimer and the two listeners, then locks the device and user controls and shows the
        /// idle phone view.
        /// </summary>
        private void Button3_Click(object sender, EventArgs e)
        {
            Text = "RENVOTEC CLIENT LOGGED IN AS " + TLuser.Text;
            xip = IPAddress.Parse(Txserverip.Text);
            xips = Txserverip.Text;

            sip = IPAddress.Parse(TsipServerip.Text);
            sips = TsipServerip.Text;
            // Conversions.ToInteger throws on text that is not a number, and it does so before
            // setupdb or any listener starts.
            mtu = Conversions.ToInteger(MtuBox.Text);
            // The database is created before the listeners start. Otherwise returnmessage and
            // inserthistory, which skip their work when the file is absent, would have nothing to
            // write to.
            setupdb();
            IdleTimer.Start();

            TK = new TokenFactory();
            MF = new MessageFactory();
            // Every handler is attached before its listener's StartListener call, so nothing the
            // listener raises once started goes unhandled.
            MF.Return_Message += returnmessage;
            TK.Return_onlinestatus += tokenstatus;
            MF.StartListener(xip, TLuser.Text,10000);
            TK.Return_Token += returntoken;
            TK.StartListener(xip, TLuser.Text);

            BCommand.Enabled = true;
            Btoken.Enabled = false;
            CBMic.Enabled = false;
            CBout.Enabled = false;
            CBCamera.Enabled = false;
            // TLuser is locked because every database path is built from its text. A changed name
            // would send later reads and writes to a different file.
            TLuser.Enabled = false;
            SetleftGroupView(LEFT_GROUP_BOX.PREVIEW);
            setRightGroupView(RIGHT_GROUPBOX.PHONE);
            PImage.Image = Resources.LavaLogo;
            PImage.Refresh();


            cs = CALL_STATUS.IDLE;
            LCallStatus.Text = cs.ToString();
        }

        private void Button5_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each tick grabs one video frame through getvidoeframe.
        /// </summary>
        private void CaptureTimer_Tick(object sender, EventArgs e)
        {
            getvidoeframe();
        }

        /// <summary>
        /// The service type follows both checkboxes: audio and video give AV, video only gives
        /// Video, audio only gives Audio, and neither gives None. Without renvotec, only the labels and
        /// lamp change.
        /// </summary>
        private void CVideo_CheckedChanged(object sender, EventArgs e)
        {
            if (CVideo.Checked)
            {
                CVideo.Text = "Video On";
                CVideo.ForeColor = Color.FromArgb(128, 255, 128);
                LVService.BackColor = Color.Green;
                if (Caudio.Checked)
                {
                    if (renvotec is not null)
                    {
                        renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.AV);
                    }
                }
                else if (renvotec is not null)
                {
                    renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.Video);
                }
            }
            else
            {
                CVideo.Text = "Video Off";
                CVideo.ForeColor = Color.FromArgb(255, 128, 128);
                LVService.BackColor = Color.Red;
                if (Caudio.Checked)
                {
                    if (renvotec is not null)
                    {
                        renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.Audio);
                    }
                }
                else if (renvotec is not null)
                {
                    renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.None);
                }
            }
        }



        /// <summary>
        /// Polls the call state. Each side's status is read from its text box, and a chain of
        /// checks sets cs, starts or stops the ringer, logs answered or missed calls, and ends
        /// calls on a hang-up status or a long mismatch. It also updates the clock, the date and
        /// the Bmms lamp.
        /// </summary>
        private void IdleTimer_Tick(object sender, EventArgs e)
        {
            // While recording, the Bmms colour is left as it is. Otherwise it shows dark green if
            // the file exists and black if it does not.
            if(videorecording)
            {

            }
            else
            {
                if (System.IO.File.Exists("C:\\test\\Vid.mms"))
                {
                    Bmms.BackColor = Color.DarkGreen;
                    
                }
                else
                {
                    Bmms.BackColor = Color.Black;
                }
            }

           
            
            
            // Conversion.Val reads the leading number in the text and returns 0 for empty or
            // non-numeric text, so cleared boxes count as status 0.
            var dcustatus = Conversion.Val(TCallerStatus.Text);
            var dcredstatus = Conversion.Val(TcalledStatus.Text);
            ltime.Text = DateAndTime.TimeString;
            Ldate.Text = DateAndTime.Now.ToString("ddd MMM dd");

            // The checks below run in order and do not exclude each other, so a later match
            // overrides a cs value set earlier in the same tick.
            if (dcustatus == 0d & dcredstatus == 0d)
            {
                cs = CALL_STATUS.IDLE;
                RingerT.Enabled = false;
                GVideoInterface.Visible = false;
                GPhoneInterface.Visible = true;
            }

            if (dcustatus == 1d & dcredstatus == 0d)
            {
                cs = CALL_STATUS.CONNECTING;
            }

            // RingerT is started only on the tick that enables it. The 0/0 and 3/3 branches
            // disable it again.
            if (dcustatus == 1d & dcredstatus == 1d)
            {
                cs = CALL_STATUS.CALLING;
                if (!RingerT.Enabled)
                {
                    RingerT.Enabled = true;
                    RingerT.Start();
                }
            }

            // The called side reaching 3 while cs is still CALLING from an earlier 1/1 tick (for
            // example now 1/3) answers the call once. The answered flag stops the 3/3 branch from
            // logging the same call a second time.
            if (dcredstatus == Conversions.ToDouble("3") & !answered & cs == CALL_STATUS.CALLING)
            {
                answered = true;
                inserthistory("answered");
                callanswered();
                TtoCall.Text = "";
             }

            // When both sides are at 3, the call is answered, and CVideo decides whether the video
            // or the phone panel is shown.
            if (dcustatus == Conversions.ToDouble("3") & dcredstatus == Conversions.ToDouble("3"))
            {
                cs = CALL_STATUS.ANSWERED;
                if (!answered)
                {
                    answered = true;
                    inserthistory("answered");
                    callanswered();
                    TtoCall.Text = "";
                }
                if (CVideo.Checked)
                {
                    GVideoInterface.Visible = true;
                    GPhoneInterface.Visible = false;
                }
                else
                {
                    GVideoInterface.Visible = false;
                    GPhoneInterface.Visible = true;
                }

                RingerT.Enabled = false;
            }

            // A 9 on either side ends any call that is not idle. If the other side is still at 1
            // (caller 1 and called 9, or caller 9 and called 1), the call is logged as missed.
            // hangup finishes with clearcall, so the tick returns and skips the timeout logic.
            if ((dcustatus == Conversions.ToDouble("9") | dcredstatus == Conversions.ToDouble("9")) & cs != CALL_STATUS.IDLE)
            {
                if (dcustatus == Conversions.ToDouble("1") | dcredstatus == Conversions.ToDouble("1"))
                {
                    inserthistory("missed");
                }
                TtoCall.Clear();
                hangup();
                return;
            }

            // statustimeout counts consecutive ticks on which the two statuses differ and resets
            // to 0 when they match. On the 16th differing tick it exceeds 15. If both statuses are
            // below 3 (caller 1, called 0, no answer), reset runs; if either has reached 3 (caller
            // 3, called 1), hangup runs.
            if (dcustatus != dcredstatus)
            {
                statustimeout = checked(statustimeout + 1);
            }
            else
            {
                statustimeout = 0;
            }

            if (statustimeout > 15)
            {
                statustimeout = 0;
                if (dcustatus < 3d & dcredstatus < 3d)
                {
                    reset();
                }
                else
                {
                    hangup();
                }
                return;
            }

            // Only text that leaves cs at IDLE is cleared here. A status pair such as 1/0 has
            // already moved cs to CONNECTING earlier in this tick, so it survives.
            if (cs == CALL_STATUS.IDLE)
            {
                TCallerStatus.Clear();
                TcalledStatus.Clear();
                PReceiveImage.Image = null;
            }

            setcallbuttons();
        }

        /// <summary>
        /// Uses the same mapping as CVideo_CheckedChanged, seen from the audio box, so both
        /// handlers give the same service type for the same pair of checkbox states.
        /// </summary>
        private void Caudio_CheckedChanged(object sender, EventArgs e)
        {
            if (Caudio.Checked)
            {
                Caudio.Text = "Audio On";
                Caudio.ForeColor = Color.FromArgb(128, 255, 128);
                LAService.BackColor = Color.Green;
                if (CVideo.Checked)
                {
                    if (renvotec is not null)
                    {
                        renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.AV);
                    }
                }
                else if (renvotec is not null)
                {
                    renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.Audio);
                }
            }
            else
            {
                Caudio.Text = "Audio Off";
                Caudio.ForeColor = Color.FromArgb(255, 128, 128);
                LAService.BackColor = Color.Red;
                if (CVideo.Checked)
                {
                    if (renvotec is not null)
                    {
                        renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.Video);
                    }
                }
                else if (renvotec is not null)
                {
                    renvotec.setservicetype(global::BravoTro.PacketFactory.Service_Type.None);
                }
            }
        }



        /// <summary>
        /// Passes a due time of 0 and the control's value as the period to camtimer.Change. Any
        /// exception is swallowed. camtimer is disposed by hangup and reset but not set to null, so
        /// the null check alone does not show that it is still running.
        /// </summary>
        private void NFramerate_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                if (camtimer is not null)
                {
                    camtimer.Change(0, Convert.ToInt32(NFramerate.Value));
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                Exception ex2 = ex;
                ProjectData.ClearProjectError();
            }
        }

        /// <summary>
        /// Convert.ToInt32 rounds the decimal value to the nearest integer, with halves going to
        /// the even number.
        /// </summary>
        private void NumericUpDown1_ValueChanged(object sender, EventArgs e)
        {
            if (renvotec is not null)
            {
                // Applied only while renvotec exists.
                renvotec.newfactory.queuesize = Convert.ToInt32(Nquesize.Value);
            }
        }



        /// <summary>
        /// Runs forever on the background thread started by Android_Test_Recevier. Each datagram
        /// received on aincomming is passed to the A-law decoder, and inpcm is then sent back to
        /// the endpoint it came from. Receive blocks until a datagram arrives.
        /// </summary>
        private void receiver()
        {
            System.Net.IPEndPoint outin = new(IPAddress.Any, 0);
            byte[] inpcm = null;
            while (true)
            {
                inpcm = aincomming.Receive(ref outin);
                G711.Decode_aLaw(inpcm, 0,  inpcm.Length);
                aincomming.Send(inpcm, inpcm.Length,outin);
            }
        }
        /// <summary>
        /// Opens the wave output device chosen in CBout at 8000 Hz, 16 bits, mono. It then binds
        /// aincomming to UDP port 5002 on every local address and starts receiver on a new thread.
        /// </summary>
        private void Android_Test_Recevier()
        {
            m_pWaveOut = new WaveOut(WaveOut.Devices[CBout.SelectedIndex], 8000, 16, 1);




            IPEndPoint inp = new(IPAddress.Any, 5002);
            aincomming = new();

            // Bind throws a SocketException if the port is already in use, and that happens before
            // any thread starts.
            aincomming.Client.Bind(inp);



            ThreadStart tstart = new(receiver);
            Thread tr = new(tstart);
            // As a background thread, the endless receive loop does not keep the process alive
            // after the window closes.
            tr.IsBackground = true;

            tr.Start();
        }

        /// <summary>
        /// Opens the history view. It also resets the history button from the dark red that
        /// inserthistory sets for a missed call.
        /// </summary>
        private void B3_Click(object sender, EventArgs e)
        {
            BHistory.BackColor = Color.Black;
            setfullgroupview(FULL_GROUPBOX.NONE);
            SetleftGroupView(LEFT_GROUP_BOX.HISTORY);
            setRightGroupView(RIGHT_GROUPBOX.PHONE);

            fillhistorygrid();
        }

        /// <summary>
        /// Starts a data factory on myport using the xip and mtu that Button3_Click sets, so login
        /// has to happen first. receivedata is attached before Factory_Start, and hangup later
        /// stops and disposes this dxp.
        /// </summary>
        private void Button2_Click_1(object sender, EventArgs e)
        {
            dxp = new DataFactory();
            dxp.Set_Factory_Ports(myport, xip, mtu);
            dxp.Receive_Frame += receivedata;
            dxp.Factory_Start();
        }

        /// <summary>
        /// Adds one row to historylog with the remote party from Truser and the given kind. It does
        /// nothing if the user's database file does not exist yet. A "missed" entry turns the
        /// history button dark red through Invoke.
        /// </summary>
        private void inserthistory(string io)
        {
            if (System.IO.File.Exists("C:\\test\\" + TLuser.Text + "data.db"))
            {
                string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
                SqliteConnection SQLiteDBConn = new();
                SqliteCommand cmd = new();
                SQLiteDBConn.ConnectionString = connectionString;
                SQLiteDBConn.Open();
                // The timestamp is written as yyyy-MM-dd HH:mm:ss text. That fixed-width form lets
                // "order by tstamp" sort rows in time order.
                string SQLQuery = "insert into historylog (iofrom,io,tstamp) values ($iofrom, $io, '" + DateAndTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');";
                cmd.Connection = SQLiteDBConn;
                cmd.CommandText = SQLQuery;
                cmd.Parameters.AddWithValue("$iofrom", Truser.Text);
                cmd.Parameters.AddWithValue("$io", io);
                cmd.ExecuteNonQuery();
                SQLiteDBConn.Close();
                // Passing false to CompareString gives a case-sensitive comparison, so only the
                // exact text "missed" changes the button colour.
                if (Operators.CompareString(io, "missed", false) == 0)
                {
                    BHistory.Invoke(new UiCallback(delegate ()
                    {
                        BHistory.BackColor = Color.DarkRed;

                    }));

                }
            }
        }


        /// <summary>
        /// Handler for MF.Return_Message. It stores an incoming message as an 'in' row and then
        /// refreshes whichever view should show it.
        /// </summary>
        private void returnmessage(string b)
        {
            // Empty messages are ignored, and so is any message that arrives before setupdb has
            // created the user's file.
            if (Operators.CompareString(b, "", false) != 0)
            {
                if (System.IO.File.Exists("C:\\test\\" + TLuser.Text + "data.db"))
                {
                    // Fields are colon-separated: the sender is the second field and the text the
                    // fourth. Fewer than four fields throws, and the fourth field keeps any further
                    // colons.
                    var arr = Strings.Split(b, ":", 4);

                    string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
                    SqliteConnection SQLiteDBConn = new();
                    SqliteCommand cmd = new();

                    SQLiteDBConn.ConnectionString = connectionString;
                    SQLiteDBConn.Open();
                    string SQLQuery = "insert into messagelog (iofrom,io,message,tstamp) values ($iofrom, 'in', $message, '" + DateAndTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');";
                    cmd.Connection = SQLiteDBConn;
                    cmd.CommandText = SQLQuery;
                    cmd.Parameters.AddWithValue("$iofrom", arr[1]);
                    // Size 1200 matches the width of the message column created in setupdb.
                    cmd.Parameters.AddWithValue("$message", arr[3]).Size=1200;

                    cmd.ExecuteNonQuery();
                    SQLiteDBConn.Close();

                    // With the chat view open, the chat grid is reloaded. Otherwise the messages
                    // button turns dark green when the messages view is hidden, and the message
                    // grid is reloaded either way. Both reloads run through Invoke on the form's
                    // thread.
                    if (GChatI.Visible)
                    {
                        fillc d = new fillc(fillchatgrid);
                        Invoke(d);


                    }
                    else
                    {
                        if (!GMessagesI.Visible)
                        {
                            BMessages.Invoke(new UiCallback(delegate ()
                            {
                                BMessages.BackColor = Color.DarkGreen;

                            }));


                        }

                        fillm dm = new fillm(fillmessagegrid);
                        Invoke(dm);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the text being sent as an 'out' row. The recipient from Tto goes in iofrom, so
        /// iofrom always holds the remote party, whichever way the message went.
        /// </summary>
        private void insertmessage()
        {
            string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
            SqliteConnection SQLiteDBConn = new();
            SqliteCommand cmd = new();

            SQLiteDBConn.ConnectionString = connectionString;
            SQLiteDBConn.Open();
            string SQLQuery = "insert into messagelog (iofrom,io,message,tstamp) values ($iofrom, 'out', $message, '" + DateAndTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + "');";
            cmd.Connection = SQLiteDBConn;
            cmd.CommandText = SQLQuery;
            cmd.Parameters.AddWithValue("$iofrom", Tto.Text);
            cmd.Parameters.AddWithValue("$message", Tmessage.Text).Size = 1200;
            cmd.ExecuteNonQuery();
            SQLiteDBConn.Close();
        }

        /// <summary>
        /// Looks up the latest outgoing message for each sender listed in DGMessages. Where that
        /// reply is newer than the incoming message on the row, the reply replaces it and the row
        /// turns green. It relies on fillmessagegrid having filled the grid first.
        /// </summary>
        public void checkforesponses()
        {
            string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
            SqliteConnection SQLiteDBConn = new();
            SqliteCommand cmd = new();
            SqliteDataReader sqldatareader = null;
            SQLiteDBConn.ConnectionString = connectionString;
            var SQLQuery = "";
            SQLiteDBConn.Open();
            cmd.Connection = SQLiteDBConn;
            // The VB comparison treats an empty cell like an empty string, so the query runs only
            // when the first row holds a sender, and blank later rows add no sender.
            if (DGMessages.RowCount >= 1 && Operators.ConditionalCompareObjectNotEqual(DGMessages[0, 0].Value, "", false))
            {
                // One numbered parameter is added per non-blank row. With senders in rows 0 and 2,
                // the filter becomes "(iofrom = $iofrom0 or iofrom = $iofrom2)".
                SQLQuery = "SELECT *, max(tstamp) FROM (select * from messagelog where io = 'out'  and (iofrom = $iofrom0";
                cmd.Parameters.AddWithValue("$iofrom0", DGMessages[0, 0].Value);
                int lastSenderRow = checked(DGMessages.RowCount - 1);
                int senderRow = 1;
                while (senderRow <= lastSenderRow)
                {
                    if (Operators.ConditionalCompareObjectNotEqual(DGMessages[0, senderRow].Value, "", false))
                    {
                        SQLQuery = SQLQuery + " or iofrom = $iofrom" + senderRow.ToString();
                        cmd.Parameters.AddWithValue("$iofrom" + senderRow.ToString(), DGMessages[0, senderRow].Value);
                    }
                    checked { senderRow++; }
                }
                // The inner query keeps the 500 newest outgoing rows for those senders. Grouping
                // with max(tstamp) returns, for each sender, the row of its latest reply, because
                // SQLite takes bare columns from the row holding the maximum. The columns read
                // back are rid 0, iofrom 1, io 2, message 3 and tstamp 4.
                SQLQuery += ") order by tstamp desc limit 500) t group by iofrom order by tstamp desc";
                cmd.CommandText = SQLQuery;
                sqldatareader = cmd.ExecuteReader();
                if (sqldatareader.HasRows)
                {
                    while (sqldatareader.Read())
                    {
                        int lastGridRow = checked(DGMessages.RowCount - 1);
                        int gridRow = 0;
                        while (gridRow <= lastGridRow)
                        {
                            try
                            {
                                if (Operators.ConditionalCompareObjectEqual(sqldatareader[1], DGMessages[0, gridRow].Value, false))
                                {
                                    // Both times are rewritten as fixed-width yyyyMMddHHmmss text,
                                    // so comparing the strings orders them in time. For example, a
                                    // reply at 10:20:30 ends in 102030, which is larger than
                                    // 101500 for an incoming message at 10:15:00 on the same day.
                                    var Test = DateTime.Parse(Conversions.ToString(sqldatareader[4])).ToString("yyyyMMddHHmmss");
                                    var Test2 = DateTime.Parse(Conversions.ToString(DGMessages[2, gridRow].Value)).ToString("yyyyMMddHHmmss");
                                    if (string.Compare(Test, Test2) > 0)
                                    {
                                        // A newer reply is drawn in mode 0, the mode fillchatgrid
                                        // uses for outgoing text. The row turns green, and the
                                        // scan for this reader row stops.
                                        DGMessages[1, gridRow].Value = DrawMessage.draw_message(Conversions.ToString(sqldatareader[3]), 0);
                                        DGMessages[0, gridRow].Style.ForeColor = Color.LightGreen;
                                        DGMessages[1, gridRow].Style.ForeColor = Color.LightGreen;
                                        DGMessages[2, gridRow].Style.ForeColor = Color.LightGreen;
                                        break;
                                    }
                                    else
                                    {
                                        // Otherwise the row keeps the incoming colour. Parse
                                        // failures, such as a blank date cell, are swallowed row
                                        // by row.
                                        DGMessages[0, gridRow].Style.ForeColor = Color.FromArgb(250, 180, 160);
                                        DGMessages[1, gridRow].Style.ForeColor = Color.FromArgb(250, 180, 160);
                                        DGMessages[2, gridRow].Style.ForeColor = Color.FromArgb(250, 180, 160);
                                    }

                                }
                            }
                            catch (Exception ex)
                            {
                                ProjectData.SetProjectError(ex);
                                ProjectData.ClearProjectError();
                            }
                            checked { gridRow++; }
                        }
                    }
                }
                sqldatareader.Close();
            }
            SQLiteDBConn.Close();
        }


        /// <summary>
        /// Creates the user's database with the messagelog, historylog and contacts tables, but
        /// only when the file is missing. An existing file is left untouched.
        /// </summary>
        private void setupdb()
        {
            if (!System.IO.File.Exists("C:\\test\\" + TLuser.Text + "data.db"))
            {
                Console.WriteLine("Just entered to create Sync DB");
                Thread.Sleep(1000);
                // Opening a connection on a path that does not exist makes SQLite create the file,
                // and the three tables are then created in it.
                var connection = new SqliteConnection("Data Source=C:\\test\\" + TLuser.Text + "data.db");
                connection.Open();
                var Query = @"CREATE TABLE messagelog (
                            rid     INTEGER        PRIMARY KEY AUTOINCREMENT,
                            iofrom  VARCHAR (50),
                            io      VARCHAR (5),
                            message VARCHAR (1200),
                            tstamp  DATETIME
                            );";
                new SqliteCommand(Query, connection).ExecuteNonQuery();

                Query = @"CREATE TABLE historylog (
                            rid     INTEGER        PRIMARY KEY AUTOINCREMENT,
                            iofrom  VARCHAR (50),
                            io      VARCHAR (10),
                            tstamp  DATETIME
                            );";
                new SqliteCommand(Query, connection).ExecuteNonQuery();

                Query = @"CREATE TABLE contacts (
                            rid         INTEGER        PRIMARY KEY AUTOINCREMENT,
                            name        VARCHAR (50),
                            phone       VARCHAR (12),
                            sortname    VARCHAR (50)
                            );";
                new SqliteCommand(Query, connection).ExecuteNonQuery();


            }


        }


        /// <summary>
        /// Loads the 24 newest history rows, newest first, into DGHistory as kind, party and time.
        /// The time is shown in dd/MM/yy HH:mm form.
        /// </summary>
        private void fillhistorygrid()
        {
            if (GMessagesI.Visible)
            {
                BMessages.BackColor = Color.Black;
            }
            setupdb();

            string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
            SqliteConnection SQLiteDBConn = new();
            SqliteCommand cmd = new();

            SQLiteDBConn.ConnectionString = connectionString;
            SQLiteDBConn.Open();

            SqliteDataReader sqldatareader = null;
            string SQLQuery = "select * from historylog  order by tstamp desc limit 24";
            cmd.Connection = SQLiteDBConn;
            cmd.CommandText = SQLQuery;
            sqldatareader = cmd.ExecuteReader();
            if (sqldatareader.HasRows)
            {
                int row = 0;
                // The grid starts at one row and grows by one per record before that record is
                // written, so it always has a row ready. With three records it reaches four rows,
                // and the trim below brings it back to three.
                DGHistory.RowCount = 1;
                while (sqldatareader.Read())
                {
                    DGHistory.RowCount = checked(DGHistory.RowCount + 1);
                    DGHistory[0, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["io"]);
                    DGHistory[1, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["iofrom"]);
                    DateTime d = DateTime.Parse(Conversions.ToString(sqldatareader["tstamp"]));
                    DGHistory[2, row].Value = d.ToString("dd/MM/yy HH:mm");
                    checked { row++; }
                }
            }
            DGHistory.AllowUserToAddRows = false;
            if (DGHistory.RowCount > 1)
            {
                DGHistory.RowCount = checked(DGHistory.RowCount - 1);
            }
            sqldatareader.Close();
            SQLiteDBConn.Close();
        }

        /// <summary>
        /// Loads the 24 newest messages exchanged with the party in Tto, newest first. Outgoing
        /// rows are drawn in mode 0 and shown green; incoming rows are drawn in mode 1 and shown in
        /// the pale red colour.
        /// </summary>
        private void fillchatgrid()
        {
            if (GMessagesI.Visible)
            {
                BMessages.BackColor = Color.Black;
            }
            setupdb();

            string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db;";
            SqliteConnection SQLiteDBConn = new();
            SqliteCommand cmd = new();

            SQLiteDBConn.ConnectionString = connectionString;
            SQLiteDBConn.Open();

            SqliteDataReader sqldatareader = null;
            string SQLQuery = "select * from messagelog where iofrom  = $iofrom order by tstamp desc limit 24";
            cmd.Connection = SQLiteDBConn;
            cmd.CommandText = SQLQuery;
            cmd.Parameters.AddWithValue("$iofrom", Tto.Text);
            sqldatareader = cmd.ExecuteReader();
            if (sqldatareader.HasRows)
            {
                int row = 0;
                DGChat.RowCount = 1;
                while (sqldatareader.Read())
                {
                    DGChat.RowCount = checked(DGChat.RowCount + 1);
                    DGChat[0, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["iofrom"]);
                    DGChat[2, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["tstamp"]);
                    if (Operators.ConditionalCompareObjectEqual(sqldatareader["io"], "out", false))
                    {
                        DGChat[1, row].Value = DrawMessage.draw_message(Conversions.ToString(sqldatareader["message"]), 0);

                        DGChat[0, row].Style.ForeColor = Color.LightGreen;
                        DGChat[1, row].Style.ForeColor = Color.LightGreen;
                        DGChat[2, row].Style.ForeColor = Color.LightGreen;
                    }
                    else
                    {
                        DGChat[1, row].Value = DrawMessage.draw_message(Conversions.ToString(sqldatareader["message"]), 1);
                        DGChat[0, row].Style.ForeColor = Color.FromArgb(250, 180, 160);
                        DGChat[1, row].Style.ForeColor = Color.FromArgb(250, 180, 160);
                        DGChat[2, row].Style.ForeColor = Color.FromArgb(250, 180, 160);
                    }
                    checked { row++; }
                }
            }
            DGChat.AllowUserToAddRows = false;
            if (DGChat.RowCount > 1)
            {
                DGChat.RowCount = checked(DGChat.RowCount - 1);
            }
            sqldatareader.Close();
            SQLiteDBConn.Close();
        }

        /// <summary>
        /// Fills DGMessages with the latest incoming message from each of up to 25 senders, newest
        /// first, and then calls checkforesponses to overlay any newer replies.
        /// </summary>
        private void fillmessagegrid()
        {
            if (GMessagesI.Visible)
            {
                BMessages.BackColor = Color.Black;
            }
            setupdb();

            string connectionString = "Data Source=C:\\test\\" + TLuser.Text + "data.db";
            SqliteConnection SQLiteDBConn = new();
            SqliteCommand cmd = new();

            SQLiteDBConn.ConnectionString = connectionString;
            SQLiteDBConn.Open();

            SqliteDataReader sqldatareader = null;
            // Only the 500 newest incoming rows are grouped, so a sender whose last message is
            // older than those does not appear.
            string SQLQuery = "SELECT *, max(tstamp) FROM (select rid,iofrom,io,message,tstamp from messagelog where io = 'in' order by tstamp desc limit 500) x group by iofrom order by tstamp desc limit 25;";
            cmd.Connection = SQLiteDBConn;
            cmd.CommandText = SQLQuery;
            sqldatareader = cmd.ExecuteReader();
            if (sqldatareader.HasRows)
            {
                int row = 0;
                DGMessages.RowCount = 1;
                while (sqldatareader.Read())
                {
                    DGMessages.RowCount = checked(DGMessages.RowCount + 1);
                    DGMessages[0, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["iofrom"]);
                    DGMessages[1, row].Value = DrawMessage.draw_message(Conversions.ToString(sqldatareader["message"]), 1);
                    DGMessages[2, row].Value = RuntimeHelpers.GetObjectValue(sqldatareader["tstamp"]);
                    checked { row++; }
                }
            }
            DGMessages.AllowUserToAddRows = false;
            if (DGMessages.RowCount > 1)
            {
                DGMessages.RowCount = checked(DGMessages.RowCount - 1);
            }
            sqldatareader.Close();
            SQLiteDBConn.Close();

            // Runs after the grid is filled and the reader is closed, because checkforesponses
            // reads the senders and times from the grid.
            checkforesponses();
        }

        /// <summary>
        /// Toggles the messages view. Opening it hides the left and right panels and the chat view,
        /// focuses the recipient box and loads the grid. Closing it restores the preview and phone
        /// views.
        /// </summary>
        private void Button3_Click_1(object sender, EventArgs e)
        {
            if (!GMessagesI.Visible)
            {
                SetleftGroupView(LEFT_GROUP_BOX.NONE);
                setRightGroupView(RIGHT_GROUPBOX.NONE);
                GChatI.Visible = false;
                GMessagesI.Visible = true;

                Tto.Select();
                fillmessagegrid();
            }
            else
            {
                GMessagesI.Visible = false;
                SetleftGroupView(LEFT_GROUP_BOX.PREVIEW);
                setRightGroupView(RIGHT_GROUPBOX.PHONE);
            }
        }
    }
}
