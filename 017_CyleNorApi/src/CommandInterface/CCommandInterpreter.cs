/*
 * Turns typed instrument requests into short text commands, sends them through a TCP forwarder and
 * hands back a pending reply from the matching receiver. Each public request method builds a
 * Message, either through one of the Marshal overloads or directly, and Exec then sends it and
 * starts an asynchronous receive. Translate later parses the reply payload with the CParser built
 * from the command factory. When built on a listener, the interpreter also handles incoming
 * messages: it parses each one as a command, executes it and sends the result back on the same
 * connection. Every Message this class creates carries the connection name as its channel.
 */
using System;
using System.Linq;
using System.Text;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Logging;

namespace CyleNor.Api.CommandInterface
{
    internal class CCommandInterpreter
    {
        #region fields

        private readonly ILog _Logger;
        /// <summary>
        /// Used as the channel name of every outgoing message and as the target name passed to the
        /// forwarder.
        /// </summary>
        private string _ConnectionName;
        /// <summary>
        /// Assigned only by the public constructors; the private one leaves it null.
        /// </summary>
        private IForwarder _Forwarder;
        private IReceiver _Receiver;

        /// <summary>
        /// Shared by both Translate overloads, which cast its result to a reply or a command
        /// depending on the direction.
        /// </summary>
        private CParser _Parser;

        #endregion

        #region properties

        public string ConnectionName
        {
            get
            {
                return _ConnectionName;
            }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Common setup chained by both public constructors; it creates the parser but no
        /// transport, so it must never be the only constructor that runs.
        /// </summary>
        private CCommandInterpreter(ILog p_Logger, string p_ConnectionName, ICommandFactory p_CommandFactory)
        {
            _ConnectionName = p_ConnectionName;
            _Parser = new CParser(p_CommandFactory);
            _Logger = p_Logger;
        }

        /// <summary>
        /// Connector-based form: it builds the transport on an outgoing connector and does not
        /// subscribe to MessageReceived, so replies reach the caller only through the SyncObject
        /// that Exec returns.
        /// </summary>
        public CCommandInterpreter(ILog p_Logger, string p_ConnectionName, CConnector p_Connector, ICommandFactory p_CommandFactory)
            : this(p_Logger, p_ConnectionName, p_CommandFactory)
        {
            _Forwarder = new CTcpForwarder(p_Logger, p_Connector);
            _Receiver = new CTcpReceiver(p_Logger, p_ConnectionName, p_Connector);
        }

        /// <summary>
        /// Listener-based form: besides the transport, it subscribes OnMessageReceived, so every
        /// unsolicited message is parsed and answered as a command.
        /// </summary>
        public CCommandInterpreter(ILog p_Logger, string p_ConnectionName, CTcpListener p_Listener, ICommandFactory p_CommandFactory)
            : this(p_Logger, p_ConnectionName, p_CommandFactory)
        {
            _Forwarder = new CTcpForwarder(p_Logger, p_Listener);
            _Receiver = new CTcpReceiver(p_Logger, p_ConnectionName, p_Listener);
            _Receiver.MessageReceived += new MessageReceivedHandler(OnMessageReceived);
        }

        #endregion

        #region methods

        #region System.IDispose implementation

        public void Dispose()
        {
            _Receiver.Dispose();
            // Removing a newly built delegate works because delegate equality compares target and
            // method, not instance identity.
            _Receiver.MessageReceived -= new MessageReceivedHandler(OnMessageReceived);
        }

        #endregion

        #region command execution

        /// <summary>
        /// Like the other single-setting methods, it sends a two-letter mnemonic, a space and the
        /// enum's numeric value cast to one character.
        /// </summary>
        public SyncObject<Message> SetLevelMode(LevelMode p_LevelMode)
        {
            Message l_Cmd = Marshal(p_LevelMode);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetLaserMode(LaserMode p_LaserMode)
        {
            Message l_Cmd = Marshal(p_LaserMode);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetImageMode(ImageMode p_LiveImageMode) 
        {
            Message l_Cmd = Marshal(p_LiveImageMode);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetImageBrightness(ImageBrightness p_ImageBrightness)
        {
            Message l_Cmd = Marshal(p_ImageBrightness);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetImageZoom(ImageZoom p_ImageZoom)
        {
            Message l_Cmd = Marshal(p_ImageZoom);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Passes the prefix explicitly, so the message is "is " followed by the resolution's value
        /// as a character.
        /// </summary>
        public SyncObject<Message> ImageSnap(ImageResolution p_Resolution)
        {
            Message l_Cmd = Marshal("is", p_Resolution);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Sends "get " plus the identifier's integer value; for an identifier whose value is 12
        /// the payload is "get 12".
        /// </summary>
        public SyncObject<Message> GetValue(EDataIdentifier p_Id)
        {
            StringBuilder l_Sb = new StringBuilder("get ");
            Message l_Cmd = Marshal(l_Sb,p_Id);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Argument-free queries like this one send only the bare mnemonic, here "gf".
        /// </summary>
        public SyncObject<Message> GetFace()
        {
            Message l_Cmd = new Message("gf",_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> MeasureIncline()
        {
            Message l_Cmd = new Message("mi",_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> MeasureAngle()
        {
            Message l_Cmd = new Message("ma",_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> MeasurePolar()
        {
            Message l_Cmd = new Message("mp",_ConnectionName);
            return Exec(l_Cmd);
        }
        
        /// <summary>
        /// Pin and Puk share a pattern: an action character, then a zero-padded number only for the
        /// Set and Check actions.
        /// </summary>
        public SyncObject<Message> Pin(EPinAction p_Action, int p_Pin)
        {
            Message l_Cmd = Marshal(p_Action, p_Pin);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> Puk(EPukAction p_Action, int p_Puk)
        {
            Message l_Cmd = Marshal(p_Action, p_Puk);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetPositionDirection(PositioningAxis p_Axis, PositioningDirection p_Direction)
        {
            Message l_Cmd = Marshal(p_Axis, p_Direction);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> SetPositionVelocity(PositioningAxis p_Axis, int p_Velocity)
        {
            Message l_Cmd = Marshal(p_Axis, p_Velocity);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Go and stop send the axis as one character after the mnemonic, built inline without a
        /// Marshal overload.
        /// </summary>
        public SyncObject<Message> PositionGo(PositioningAxis p_Axis)
        {
            Message l_Cmd = new Message("pg " + (char)p_Axis,_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> PositionStop(PositioningAxis p_Axis)
        {
            Message l_Cmd = new Message("ps " + (char)p_Axis,_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> GetMotorStatus(PositioningAxis p_Axis)
        {
            StringBuilder l_Sb = new StringBuilder("gms ");
            Message l_Cmd = Marshal(l_Sb, p_Axis);
            return Exec(l_Cmd);
        }       

        public SyncObject<Message> GetBatteryState()
        {
            Message l_Cmd = new Message("gb",_ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> GetTemperatures()
        {
            Message l_Cmd = new Message("gt",_ConnectionName);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Single-axis form: for a corrected horizontal angle of 90 the payload is "pa
        /// 21:9.000000e+001". A NaN angle throws before anything is sent.
        /// </summary>
        public SyncObject<Message> PositionAbsolute(PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
        {
            Message l_Cmd = Marshal("pa", p_Axis, p_Angle, p_AngleType);
            return Exec(l_Cmd);
        }
        
        /// <summary>
        /// Two-axis form writes both angle fields in one message, horizontal first, with the same
        /// angle type applied to both.
        /// </summary>
        public SyncObject<Message> PositionAbsolute(double p_HzAngle, double p_VAngle, PositioningAngle p_AngleType)
        {
            Message l_Cmd = Marshal("pa", p_HzAngle, p_VAngle, p_AngleType);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> PositionRelative(PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
        {
            Message l_Cmd = Marshal("pr", p_Axis, p_Angle, p_AngleType);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> PositionRelative(double p_HzAngle, double p_VAngle, PositioningAngle p_AngleType)
        {
            Message l_Cmd = Marshal("pr", p_HzAngle, p_VAngle, p_AngleType);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Aborts the forwarder before the receiver and then logs a warning; pending SyncObjects
        /// depend on what the receiver's Abort does with them.
        /// </summary>
        public void Abort()
        {
            _Forwarder.Abort();
            _Receiver.Abort();
            _Logger.Warn("command interpreter aborted");
        }

        public SyncObject<Message> Ping() 
        {
            Message l_Cmd = new Message("a", _ConnectionName);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> PowerOff() 
        {
            Message l_Cmd = new Message("b", _ConnectionName);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// T must be int, double or string at run time; any other type throws NotSupportedException
        /// from Marshal before anything is sent.
        /// </summary>
        public SyncObject<Message> SetValue<T>(EDataIdentifier p_Id, T p_Data)
        {
            StringBuilder l_Sb = new StringBuilder("set ");
            Message l_Cmd = Marshal<T>(l_Sb, p_Id, p_Data);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Sends the subsystem as its integer value, for example "suc 3" when that value is 3; the
        /// reset form uses "ruc".
        /// </summary>
        public SyncObject<Message> SaveUserCalibration(SensorSubsystem p_Subsystem)
        {
            StringBuilder l_Sb = new StringBuilder("suc ");
            Message l_Cmd = Marshal(l_Sb, p_Subsystem);
            return Exec(l_Cmd);
        }

        public SyncObject<Message> ResetUserCalibration(SensorSubsystem p_Subsystem)
        {
            StringBuilder l_Sb = new StringBuilder("ruc ");
            Message l_Cmd = Marshal(l_Sb, p_Subsystem);
            return Exec(l_Cmd);
        }

        /// <summary>
        /// Reads the SyncObject's Result and parses its payload. A non-null parse result that is
        /// not a Response throws InvalidCastException.
        /// </summary>
        public Response Translate(SyncObject<Message> p_Response)
        {
            Message l_Response = p_Response.Result;
            return (Response) _Parser.Translate(l_Response.Payload);
        }

        public CCmd Translate(Message p_Command)
        {
            return (CCmd)_Parser.Translate(p_Command.Payload);
        }

        /// <summary>
        /// Handles messages received on a listener. It parses the payload into a command, runs
        /// Execute with a null context, stamps the connection name on the result and sends it back.
        /// A command whose Execute needs the context cannot run here. A parse or cast failure
        /// propagates out of the event handler.
        /// </summary>
        public void OnMessageReceived(object p_Sender, Message p_Message)
        {
            CCmd l_Cmd = Translate(p_Message);
            Message l_Msg = l_Cmd.Execute(null);
            l_Msg.ChannelName = _ConnectionName;
            _Forwarder.SendMsg(_ConnectionName, l_Msg);
        }

        #endregion

        #region implementation

        /// <summary>
        /// Sends before the receive is started and returns without waiting, so the caller decides
        /// when to block on the reply; two overlapping calls depend on the receiver to keep their
        /// replies apart.
        /// </summary>
        private SyncObject<Message> Exec(Message p_Command)
        {
            _Forwarder.SendMsg(p_Command.ChannelName, p_Command);
            return _Receiver.AsncReceiveMsg();
        }

		#region marshal

        /// <summary>
        /// Zero-pads the PIN to at least four digits, so 42 becomes "0042"; other actions send only
        /// "pin " and the action character.
        /// </summary>
        private Message Marshal(EPinAction p_Action, int p_Pin)
        {
            StringBuilder l_sb = new StringBuilder("pin ");
            l_sb.Append((char)p_Action);
            if (p_Action == EPinAction.Set || p_Action == EPinAction.Check)
            {
                l_sb.Append(" ");
                l_sb.Append(String.Format("{0:0000}", p_Pin));
            }
            return new Message(l_sb.ToString(), _ConnectionName);
        }

        /// <summary>
        /// Zero-pads the PUK to at least eight digits, so 1234 becomes "00001234".
        /// </summary>
        private Message Marshal(EPukAction p_Action, int p_Puk)
        {
            StringBuilder l_sb = new StringBuilder("puk ");
            l_sb.Append((char)p_Action);
            if (p_Action == EPukAction.Set || p_Action == EPukAction.Check)
            {
                l_sb.Append(" ");
                l_sb.Append(String.Format("{0:00000000}",  p_Puk));
            }
            return new Message(l_sb.ToString(), _ConnectionName);
        }

        /// <summary>
        /// Appends to the caller's builder rather than a copy, so the prefix passed in, such as
        /// "gms ", ends up in the payload.
        /// </summary>
        private Message Marshal(StringBuilder p_sb, PositioningAxis p_Axis)
        {
            char l_ch = (char)p_Axis;
            p_sb.Append(l_ch);
            return new Message(p_sb.ToString(),_ConnectionName);
        }

        /// <summary>
        /// Same shape as the EDataIdentifier overload: the prefix plus the enum's integer value in
        /// decimal.
        /// </summary>
        private Message Marshal(StringBuilder p_sb, SensorSubsystem p_Subsystem)
        {
            string l_id = ((int)p_Subsystem).ToString();
            p_sb.Append(l_id);
            return new Message(p_sb.ToString(), _ConnectionName);
        }

        private Message Marshal(StringBuilder p_sb, int p_Mode)
        {
            string l_id = p_Mode.ToString();
            p_sb.Append(l_id);
            return new Message(p_sb.ToString(), _ConnectionName);
        }

        /// <summary>
        /// The cast to char sends the enum's numeric value as a single character, so these enum
        /// members must hold character codes to produce readable commands.
        /// </summary>
        private Message Marshal(LevelMode p_LevelMode)
        {
            string l_Cmd = "lm ";
            l_Cmd += (char)p_LevelMode;
            return new Message(l_Cmd,_ConnectionName);
        }

        private Message Marshal(string p_CommandPrefix, ImageResolution p_Resolution)
        {
            string l_Cmd = p_CommandPrefix + " ";
            l_Cmd += (char)p_Resolution;
            return new Message(l_Cmd, _ConnectionName);
        }

        private Message Marshal(LaserMode p_LaserMode)
        {
            string l_Cmd = "la ";
            l_Cmd += (char)p_LaserMode;
            return new Message(l_Cmd, _ConnectionName);
        }

        private Message Marshal(ImageMode p_LiveImageMode)
        {
            string l_Cmd = "im ";
            l_Cmd += (char)p_LiveImageMode;
            return new Message(l_Cmd, _ConnectionName);
        }

        private Message Marshal(ImageZoom p_ImageZoom)
        {
            string l_Cmd = "iz ";
            l_Cmd += (char)p_ImageZoom;
            return new Message(l_Cmd, _ConnectionName);
        }

        private Message Marshal(ImageBrightness p_ImageBrightness)
        {
            string l_Cmd = "ib ";
            l_Cmd += (char)p_ImageBrightness;
            return new Message(l_Cmd, _ConnectionName);
        }

        /// <summary>
        /// Produces "pd", the axis character and the direction character, separated by single
        /// spaces.
        /// </summary>
        private Message Marshal(PositioningAxis p_Axis, PositioningDirection p_Direction)
        {
            string l_Cmd = "pd " + (char)p_Axis + " " + (char)p_Direction;
            return new Message(l_Cmd, _ConnectionName);
        }

        /// <summary>
        /// The velocity is appended with default int formatting, so 250 becomes "pv &lt;axis&gt;
        /// 250" and a negative value keeps its minus sign.
        /// </summary>
        private Message Marshal(PositioningAxis p_Axis, int p_Velocity)
        {
            string l_Cmd = "pv " + (char)p_Axis + " " + p_Velocity;
            return new Message(l_Cmd, _ConnectionName);
        }

        private Message Marshal(string p_CmdPrefix, PositioningAxis p_Axis, double p_Angle, PositioningAngle p_AngleType)
        {
            StringBuilder l_Sb = new StringBuilder(p_CmdPrefix);
            l_Sb.Append(" ");
            _AppendAngleId(p_Axis, p_AngleType, l_Sb);
            l_Sb.Append(":");
            // On NaN the input logged by the exception ends in "NaN", and the location equals its
            // length, so the caret sits just past it.
            if (double.IsNaN(p_Angle))
            {
                l_Sb.Append("NaN");
                string l_Input = l_Sb.ToString();
                throw new ExceptionCommandInterface(l_Input,l_Input.Length);
            }
            // The "e" format gives six fraction digits and a three-digit signed exponent, for
            // example 1.5 becomes "1.500000e+000".
            l_Sb.Append(p_Angle.ToString("e"));
            return new Message(l_Sb.ToString(),_ConnectionName);
        }

        /// <summary>
        /// Writes the numeric field id for the axis: horizontal gives 21, or 23 when not corrected,
        /// and vertical gives 22, or 24 when not corrected. Any other axis value appends nothing,
        /// which leaves an empty id before the colon.
        /// </summary>
        private void _AppendAngleId(PositioningAxis p_Axis, PositioningAngle p_AngleType, StringBuilder p_StringBuilder)
        {
            switch (p_Axis)
            {
                case PositioningAxis.Horizontal:
                    if (p_AngleType == PositioningAngle.NotCorrected)
                    {
                        p_StringBuilder.Append(23.ToString());
                    }
                    else
                    {
                        p_StringBuilder.Append(21.ToString());
                    }
                    break;
                case PositioningAxis.Vertical:
                    if (p_AngleType == PositioningAngle.NotCorrected)
                    {
                        p_StringBuilder.Append(24.ToString());
                    }
                    else
                    {
                        p_StringBuilder.Append(22.ToString());
                    }
                    break;
            }
        }

        /// <summary>
        /// Checks each angle only when it is reached, so a NaN vertical angle is reported with the
        /// full horizontal field already in the logged input.
        /// </summary>
        private Message Marshal(string p_CmdPrefix, double p_HzAngle, double p_VAngle, PositioningAngle p_AngleType)
        {
            StringBuilder l_Sb = new StringBuilder(p_CmdPrefix);
            l_Sb.Append(" ");
            _AppendAngleId(PositioningAxis.Horizontal, p_AngleType, l_Sb);
            l_Sb.Append(":");
            if (double.IsNaN(p_HzAngle))
            {
                l_Sb.Append("NaN");
                string l_Input = l_Sb.ToString();
                throw new ExceptionCommandInterface(l_Input,l_Input.Length);
            }
            l_Sb.Append(p_HzAngle.ToString("e"));
            l_Sb.Append(" ");
            _AppendAngleId(PositioningAxis.Vertical, p_AngleType, l_Sb);
            l_Sb.Append(":");
            if (double.IsNaN(p_VAngle))
            {
                l_Sb.Append("NaN");
                string l_Input = l_Sb.ToString();
                throw new ExceptionCommandInterface(l_Input, l_Input.Length);
            }
            l_Sb.Append(p_VAngle.ToString("e"));
            return new Message(l_Sb.ToString(), _ConnectionName);
        }

        /// <summary>
        /// Appends the identifier's integer value to the caller's builder after its prefix, such as
        /// "get ".
        /// </summary>
        private Message Marshal(StringBuilder p_Builder, EDataIdentifier p_Id)
        {
            string l_Id = ((int)p_Id).ToString();
            p_Builder.Append(l_Id);
            return new Message(p_Builder.ToString(), _ConnectionName);
        }

        /// <summary>
        /// Writes "&lt;id&gt;:&lt;value&gt;". An int is written as is, a double in "e" format and a
        /// string with a leading "#". For an identifier of value 5 and the double 1.5, the result
        /// is "set 5:1.500000e+000".
        /// </summary>
        private Message Marshal<T>(StringBuilder p_Builder, EDataIdentifier p_Id,T p_Data)
        {
            string l_Id = ((int)p_Id).ToString();
            p_Builder.Append(l_Id);
            p_Builder.Append(":");
            if (p_Data is int)
            {
                p_Builder.Append(p_Data.ToString());
            }
            else if (p_Data is double)
            {
                // Converts the boxed value to text and parses it back to get a double from T. The
                // NaN check then throws with the caret placed after "<id>:".
                string l_Val = p_Data.ToString();
                double l_DVal = double.Parse(l_Val);
                if (Double.IsNaN(l_DVal))
                {
                    string l_Input = p_Builder.ToString();
                    throw new ExceptionCommandInterface(l_Input,l_Input.Length);
                }
                p_Builder.Append(l_DVal.ToString("e"));
            }
            else if (p_Data is String)
            {
                string l_Val = p_Data as string;
                p_Builder.Append("#");
                p_Builder.Append(l_Val);
            }
            else
            {
                throw new NotSupportedException("invalid data type for " + Enum.GetName(typeof(EDataIdentifier), p_Id));
            }
            return new Message(p_Builder.ToString(), _ConnectionName);
        }

		#endregion

        #region for testing purposes only

        /// <summary>
        /// Sends the given text on this connection and then waits synchronously on the receiver, so
        /// a test can inject a reply that the parser can later read.
        /// </summary>
        public void SetResponse(string p_Response)
        {
            _Forwarder.SendMsg(_ConnectionName, new Message(p_Response,_ConnectionName));
            _Receiver.ReceiveMsg();
        }

        #endregion
       
        #endregion

        #endregion
    }
}
