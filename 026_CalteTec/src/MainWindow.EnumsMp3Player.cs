/*
 * Declares the form's panel-selection, call-status and modem-status enums and its UI delegates,
 * and handles playback of a recorded message and of MP3s pulled from a MySQL "streamer" database.
 * loadmp3s fills mp3Slots with row ids and sets masterx to how many it stored. getanmp3 fetches
 * one row by id as an object array. The next-track handler only stops the output device and leaves
 * myplaybackstopped attached. The stop handler detaches myplaybackstopped first, then stops and
 * disposes the device.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using NAudio.Wave;
using BravoTro;
using File = System.IO.File;

namespace CalteTec
{
	public partial class MainWindow : Form
	{
		public enum FULL_GROUPBOX
		{
			NONE,
			MESSAGE,
			CHAT
		}

		public enum RIGHT_GROUPBOX
		{
			NONE,
			PHONE,
			VIDEIO,
			MEDIA
		}

		public enum LEFT_GROUP_BOX
		{
			NONE,
			FILE_EXPLORER,
			STATUS,
			PREVIEW,
			LOGIN,
			HISTORY
		}

		public enum CALL_STATUS
		{
			/// <summary>
			/// Later members count up from 1, so CONNECTING is 2 and HANGING_UP is 7.
			/// </summary>
			IDLE = 1,
			CONNECTING,
			CALLING,
			ANSWERED,
			ON_HOLD,
			OFF_HOLD,
			HANGING_UP
		}

		public enum modemstatus
		{
			/// <summary>
			/// Later members count up from -1, so MODEM_BUSY is 0 and MODEM_DATA_ERROR is 2.
			/// </summary>
			MODEM_IDLE = -1,
			MODEM_BUSY,
			MODEM_DATA_READY,
			MODEM_DATA_ERROR
		}

		private enum ItemType
		{
			Drive,
			Folder,
			File
		}

		private delegate void setA();

		private delegate void setB();

		private delegate void setC();

		private delegate void fillc();

		private delegate void fillm();

		private delegate void setH();

		private delegate void setimage(object b);

		private delegate void setlineCallback(object t);

		private void Bmms_Click(object sender, EventArgs e)
		{
			byte[] array = null;
			// With no recorded file, the video panel is shown and recordstartstop runs instead of
			// playback.
			if (!File.Exists("C:\\test\\Vid.mms"))
			{
				setRightGroupView(RIGHT_GROUPBOX.VIDEIO);
				recordstartstop();
				return;
			}
			IdleTimer.Stop();
			array = File.ReadAllBytes("C:\\test\\Vid.mms");
			// The output device is the one picked in CBout, opened at 8000 Hz, 16-bit, mono.
			wout = new LumiSoft.Media.Wave.WaveOut(LumiSoft.Media.Wave.WaveOut.Devices[CBout.SelectedIndex], 8000, 16, 1);
			setRightGroupView(RIGHT_GROUPBOX.VIDEIO);
			// Playback runs on the thread pool so the click handler returns at once.
			Task.Run(delegate
			{
				play_file(array);
			});
		}

		private object getanmp3(object currentrid)
		{
			object obj = RuntimeHelpers.GetObjectValue(Operators.ConcatenateObject(Operators.ConcatenateObject("server=", this.mp3server), "; Port=3306; User ID=root; password=<db-password>; database=streamer; Encrypt=False;"));
			MySqlConnection mySqlConnection = new MySqlConnection();
			mySqlConnection.ConnectionString = Conversions.ToString(obj);
			MySqlCommand mySqlCommand = new MySqlCommand();
			string cmdText;
			byte[] array = null;
			byte[] result = null;
			string artist = null;
			string text = null;
			try
			{
				mySqlConnection.Open();
				mySqlCommand.Connection = mySqlConnection;
				cmdText = "Select * from mp3s where rid = @rid limit 1;";
				mySqlCommand.CommandText = cmdText;
				mySqlCommand.Parameters.AddWithValue("@rid", currentrid);
				MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
				// When no row matches or any step throws, the cleared exception leaves all four
				// results null.
				if (mySqlDataReader.HasRows)
				{
					mySqlDataReader.Read();
					text = Conversions.ToString(mySqlDataReader["title"]);
					artist = Conversions.ToString(mySqlDataReader["album"]);
					array = (byte[])mySqlDataReader["cover"];
					result = (byte[])mySqlDataReader["mp3"];
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			mySqlConnection.Close();
			// The order is mp3 bytes, cover bytes, title, then the value of the album column.
			return new object[4] { result, array, text, artist };
		}

		private void loadmp3s()
		{
			object obj = RuntimeHelpers.GetObjectValue(Operators.ConcatenateObject(Operators.ConcatenateObject("server=", mp3server), "; Port=3306; User ID=root; password=<db-password>; database=streamer; Encrypt=False;"));
			MySqlConnection mySqlConnection = new MySqlConnection();
			mySqlConnection.ConnectionString = Conversions.ToString(obj);
			MySqlCommand mySqlCommand = new MySqlCommand();
			try
			{
				mySqlConnection.Open();
				mySqlCommand.Connection = mySqlConnection;
				string cmdText = "Select rid from mp3s where artist like '%' limit 10000;";
				mySqlCommand.CommandText = cmdText;
				MySqlDataReader mySqlDataReader = mySqlCommand.ExecuteReader();
				// masterx is reset only when rows come back. Each rid goes to slot masterx, so
				// three rows fill slots 0 to 2 and leave masterx at 3.
				if (mySqlDataReader.HasRows)
				{
					masterx = 0;
					while (mySqlDataReader.Read())
					{
						mp3Slots[masterx] = Conversions.ToInteger(mySqlDataReader[0]);
						// The checked add throws on overflow, and the catch below clears that
						// exception.
						int num = checked(masterx + 1);
						masterx = num;
					}
				}
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			mySqlConnection.Close();
		}

		public int GetRandom(int Min, int Max)
		{
			Random random = new Random();
			// Max is excluded, so GetRandom(0, 3) returns 0, 1 or 2.
			return random.Next(Min, Max);
		}

		private void BGrabRmp3_Click(object sender, EventArgs e)
		{
			getremotemp3();
		}

		private void Bnextmp3_Click(object sender, EventArgs e)
		{
			// NAudio raises PlaybackStopped on Stop, and myplaybackstopped is still attached here.
			waveOutDevice.Stop();
		}

		private void BstopMp3_Click(object sender, EventArgs e)
		{
			try
			{
				// Detaching first keeps myplaybackstopped from handling this Stop.
				waveOutDevice.PlaybackStopped -= myplaybackstopped;
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			waveOutDevice.Stop();
			waveOutDevice.Dispose();
		}

		private void TGScreen_CheckedChanged(object sender, EventArgs e)
		{
			if (TGScreen.Checked)
			{
				showscreen = true;
			}
			else
			{
				showscreen = false;
			}
		}

		/// <summary>
		/// Both methods pass the status to lmodemstat unchanged.
		/// </summary>
		private void ForwardModemStatus(DataFactory.modemstatus a0)
		{
			lmodemstat(a0);
		}

		private void ForwardModemStatusCopy(DataFactory.modemstatus a0)
		{
			lmodemstat(a0);
		}
	}
}
