// Stand-in for the 3D sensor device: a loopback server that answers the sensor's text protocol.
// Commands come on one TCP port and are answered "<cmd>: <reply>\r"; events ("EvPos: H !", ...)
// and the ping answer "a" go out on a second TCP port; live image datagrams are answered on UDP.
// The simulated sensor keeps its own state (angles, tilt, modes, PIN/PUK, stored values), so every
// answer is computed from what was asked before.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SensorSim
{
    public class SensorSimulator : IDisposable
    {
        // security states as the PinState value (602) reports them
        public const int StateSuccess = 0;
        public const int StateNeedPin = 2;
        public const int StateNeedPuk = 3;
        public const int StateLocked = 4;

        public const int ErrorWrongPin = 620;
        public const int ErrorWrongPuk = 621;
        public const int ErrorNotAllowed = 622;
        public const int ErrorUnknownId = 996;
        public const int ErrorBadParameter = 997;
        public const int ErrorUnknownCommand = 999;
        public const int ErrorVOutOfRange = 3153;

        private const int PinTries = 3;
        private const int PukTries = 10;

        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        private readonly object _Lock = new object();
        private readonly IPAddress _Address;
        private TcpListener _CmdListener;
        private TcpListener _EvtListener;
        private UdpClient _Udp;
        private volatile bool _Running;
        private Socket _CmdClient;
        private Socket _EvtClient;
        private readonly List<Thread> _Threads = new List<Thread>();
        private readonly List<string> _Received = new List<string>();

        // sensor state; angles in radians, V is the zenith angle
        private double _NiHz;
        private double _NiV = Math.PI / 2;
        private double _TiltLength = 0.002;
        private double _TiltCross = -0.001;
        private char _LaserMode = 'O';
        private char _LevelMode = 'E';
        private char _ImageMode = 'S';
        private char _Brightness = 'N';
        private char _Zoom = 'W';
        private readonly Dictionary<char, double> _Velocity = new Dictionary<char, double> { { 'H', 0 }, { 'V', 0 } };
        private readonly Dictionary<char, char> _Direction = new Dictionary<char, char> { { 'H', 'P' }, { 'V', 'P' } };
        private readonly Dictionary<char, DateTime> _MovingSince = new Dictionary<char, DateTime>();
        private readonly Dictionary<int, string> _Values = new Dictionary<int, string>();
        private int _PinFailures;
        private int _PukFailures;

        public SensorSimulator(string address = "127.0.0.2", int commandPort = 22222, int eventPort = 22223, int imagePort = 22222)
        {
            _Address = IPAddress.Parse(address);
            CommandPort = commandPort;
            EventPort = eventPort;
            ImagePort = imagePort;

            Pin = 0;
            Puk = 12345678;
            SecurityState = StateSuccess;
            BatteryVoltage = 7.4;
            BatteryLevel = 80;
            HzTemperature = 21.5;
            VTemperature = 22.0;
            EdmTemperature = 24.25;
            RoomMin = new double[] { -3.0, -4.0, -1.5 };
            RoomMax = new double[] { 3.0, 4.0, 1.2 };

            _Values[12] = "4711";            // SN
            _Values[19] = "815";             // Equipment
            _Values[8] = "1234.5";           // HTime
            _Values[9] = "12.25";            // RTime
            _Values[17] = "#1.2.3";          // SwVers
            _Values[60] = "0";               // LedSe
            _Values[61] = "0";               // LedW
            _Values[41] = "1";               // MotWhile
            _Values[101] = "#802.11bg";      // WlanChn (band)
            _Values[102] = "6";              // WlanChannel
            _Values[103] = "2437";           // WlanFreq
            _Values[105] = "#SENSOR";        // WlanEssid
            _Values[2100] = "0";             // TiltSensitivityMode
        }

        public int CommandPort { get; private set; }
        public int EventPort { get; private set; }
        public int ImagePort { get; private set; }

        public int Pin { get; set; }
        public int Puk { get; set; }
        public int SecurityState { get; set; }
        public double BatteryVoltage { get; set; }
        public int BatteryLevel { get; set; }
        public double HzTemperature { get; set; }
        public double VTemperature { get; set; }
        public double EdmTemperature { get; set; }
        public double[] RoomMin { get; set; }
        public double[] RoomMax { get; set; }

        /// <summary>When set, the distance in metres that the beam measures wherever it points, in place of
        /// the room's walls (a surface placed for a test).</summary>
        public double? Range { get; set; }

        /// <summary>How long a distance measurement takes, in milliseconds (a real sensor takes about a second).</summary>
        public int MeasureTime { get; set; }

        /// <summary>No command is answered while set (the sensor hangs).</summary>
        public bool Silent { get; set; }

        /// <summary>When set, the next command is answered with this text instead.</summary>
        public string NextReply { get; set; }

        /// <summary>Angular speed of an axis at 100 % velocity, radians per second.</summary>
        public double FullSpeed { get; set; } = 1.0;

        public char LaserMode { get { lock (_Lock) return _LaserMode; } }
        public char LevelMode { get { lock (_Lock) return _LevelMode; } }
        public char ImageMode { get { lock (_Lock) return _ImageMode; } }
        public char Brightness { get { lock (_Lock) return _Brightness; } }
        public char Zoom { get { lock (_Lock) return _Zoom; } }
        public double NiHz { get { lock (_Lock) return _NiHz; } set { lock (_Lock) _NiHz = value; } }
        public double NiV { get { lock (_Lock) return _NiV; } set { lock (_Lock) _NiV = value; } }
        public double TiltLength { get { lock (_Lock) return _TiltLength; } set { lock (_Lock) _TiltLength = value; } }
        public double TiltCross { get { lock (_Lock) return _TiltCross; } set { lock (_Lock) _TiltCross = value; } }
        public int ImageRequests { get; private set; }

        public string GetValue(int id)
        {
            lock (_Lock)
            {
                string value;
                return _Values.TryGetValue(id, out value) ? value : null;
            }
        }

        /// <summary>Command lines received so far.</summary>
        public string[] Received
        {
            get { lock (_Received) return _Received.ToArray(); }
        }

        public bool EventChannelConnected
        {
            get { return _EvtClient != null; }
        }

        public void Start()
        {
            _Running = true;
            _CmdListener = new TcpListener(_Address, CommandPort);
            _CmdListener.Start();
            _EvtListener = new TcpListener(_Address, EventPort);
            _EvtListener.Start();
            _Udp = new UdpClient(new IPEndPoint(_Address, ImagePort));
            StartThread("sim.cmd.accept", () => AcceptLoop(_CmdListener, true));
            StartThread("sim.evt.accept", () => AcceptLoop(_EvtListener, false));
            StartThread("sim.udp", UdpLoop);
        }

        public void Stop()
        {
            if (!_Running)
                return;
            _Running = false;
            _CmdListener.Stop();
            _EvtListener.Stop();
            _Udp.Close();
            CloseSocket(ref _CmdClient);
            CloseSocket(ref _EvtClient);
            foreach (Thread t in _Threads.ToArray())
                t.Join(2000);
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>Sends an event text on the event channel, e.g. "EvBat: low".</summary>
        public void SendEvent(string text)
        {
            Socket s = _EvtClient;
            if (s == null)
                throw new InvalidOperationException("no event channel connected");
            Send(s, text);
        }

        #region connections

        private void StartThread(string name, ThreadStart body)
        {
            var t = new Thread(body) { IsBackground = true, Name = name };
            lock (_Threads)
                _Threads.Add(t);
            t.Start();
        }

        private void AcceptLoop(TcpListener listener, bool commands)
        {
            while (_Running)
            {
                Socket client;
                try
                {
                    client = listener.AcceptSocket();
                }
                catch (Exception)
                {
                    return;
                }
                if (commands)
                {
                    _CmdClient = client;
                    StartThread("sim.cmd", () => ReadLoop(client, HandleCommandLine));
                }
                else
                {
                    _EvtClient = client;
                    StartThread("sim.evt", () => ReadLoop(client, HandleEventLine));
                }
            }
        }

        private void ReadLoop(Socket client, Action<Socket, string> handler)
        {
            var buffer = new byte[4096];
            var line = new StringBuilder();
            try
            {
                while (_Running)
                {
                    int n = client.Receive(buffer);
                    if (n <= 0)
                        break;
                    for (int i = 0; i < n; i++)
                    {
                        char c = (char)buffer[i];
                        if (c == '\r')
                        {
                            handler(client, line.ToString());
                            line.Length = 0;
                        }
                        else if (c != '\n')
                        {
                            line.Append(c);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // connection closed by the client or by Stop
            }
            if (client == _CmdClient)
                _CmdClient = null;
            if (client == _EvtClient)
                _EvtClient = null;
            try { client.Close(); } catch (Exception) { }
        }

        private static void CloseSocket(ref Socket s)
        {
            Socket old = s;
            s = null;
            if (old != null)
            {
                try { old.Shutdown(SocketShutdown.Both); } catch (Exception) { }
                try { old.Close(); } catch (Exception) { }
            }
        }

        private static void Send(Socket s, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text + "\r");
            lock (s)
            {
                s.Send(data);
            }
        }

        private void HandleEventLine(Socket client, string line)
        {
            if (line == "a")
                Send(client, "a");
        }

        private void HandleCommandLine(Socket client, string line)
        {
            lock (_Received)
                _Received.Add(line);
            if (Silent)
                return;
            List<string> events = new List<string>();
            string reply = NextReply;
            if (reply != null)
            {
                NextReply = null;
            }
            else
            {
                lock (_Lock)
                {
                    reply = Execute(line, events);
                }
            }
            Send(client, reply);
            if (events.Count > 0)
            {
                // motors report their stop after the command was answered
                StartThread("sim.events", () =>
                {
                    Thread.Sleep(50);
                    foreach (string e in events)
                    {
                        Socket s = _EvtClient;
                        if (s != null)
                            Send(s, e);
                    }
                });
            }
        }

        private void UdpLoop()
        {
            while (_Running)
            {
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] request;
                try
                {
                    request = _Udp.Receive(ref remote);
                }
                catch (Exception)
                {
                    if (!_Running)
                        return;
                    continue;
                }
                if (request.Length == 0 || request[0] != (byte)'I')
                    continue;
                byte[] datagram;
                lock (_Lock)
                {
                    if (_ImageMode != 'R')
                        continue;
                    ImageRequests++;
                    datagram = LiveImageDatagram();
                }
                try
                {
                    _Udp.Send(datagram, datagram.Length, remote);
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region protocol

        private string Execute(string line, List<string> events)
        {
            string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return "@E" + ErrorUnknownCommand.ToString("0000");
            string cmd = parts[0];
            try
            {
                switch (cmd)
                {
                    case "a":
                        return Ok(cmd);
                    case "b":
                        return Ok(cmd);
                    case "pin":
                        return PinCommand(parts);
                    case "puk":
                        return PukCommand(parts);
                    case "get":
                        return GetCommand(parts);
                    case "set":
                        return SetCommand(parts);
                    case "la":
                        return SetMode(parts, "BPOC", ref _LaserMode);
                    case "lm":
                        return LevelModeCommand(parts, events);
                    case "im":
                        return SetMode(parts, "RS", ref _ImageMode);
                    case "ib":
                        return SetMode(parts, "HMNLD", ref _Brightness);
                    case "iz":
                        return SetMode(parts, "WNTS", ref _Zoom);
                    case "is":
                        return Snapshot(parts);
                    case "mi":
                        return string.Format(Inv, "mi: 70:{0} 71:{1} 72:{2} 75:{3}",
                            Real(Math.Atan2(_TiltCross, _TiltLength)), Real(_TiltLength), Real(_TiltCross), LevelState());
                    case "ma":
                        return "ma: " + Angles();
                    case "mp":
                        Thread.Sleep(MeasureTime);
                        return "mp: " + Angles() + " 31:" + Real(Range ?? Distance());
                    case "gf":
                        return "gf: 40:" + (Hz_V().Item2 < Math.PI ? 1 : 2);
                    case "gt":
                        return "gt: 51:" + Real(HzTemperature) + " 52:" + Real(VTemperature) + " 53:" + Real(EdmTemperature);
                    case "gb":
                        return "gb: 55:" + Real(BatteryVoltage) + " 56:" + BatteryLevel;
                    case "pv":
                        return Velocity(parts);
                    case "pd":
                        return Direction(parts);
                    case "pg":
                        return Go(parts);
                    case "ps":
                        return StopAxis(parts, events);
                    case "gms":
                        return MotorStatus(parts);
                    case "pa":
                    case "pr":
                        return Position(cmd, parts, events);
                    default:
                        return Error(cmd, ErrorUnknownCommand);
                }
            }
            catch (Exception)
            {
                // missing or malformed parameter
                return Error(cmd, ErrorBadParameter);
            }
        }

        private static string Ok(string cmd)
        {
            return cmd + ": !";
        }

        private static string Error(string cmd, int code)
        {
            return cmd + ": @E" + code.ToString("0000", Inv);
        }

        private static string Real(double value)
        {
            return value.ToString("0.000000e+000", Inv);
        }

        private string SetMode(string[] parts, string allowed, ref char mode)
        {
            if (parts[1].Length != 1 || allowed.IndexOf(parts[1][0]) < 0)
                return Error(parts[0], ErrorBadParameter);
            mode = parts[1][0];
            return Ok(parts[0]);
        }

        /// <summary>
        /// Disabling, enabling or an immediate levelling report the new inclination plane state
        /// afterwards (Identical 1 when levelled, Disabled 5); a calibration reports its end.
        /// </summary>
        private string LevelModeCommand(string[] parts, List<string> events)
        {
            string reply = SetMode(parts, "DEILUC", ref _LevelMode);
            if (reply == Ok("lm"))
            {
                switch (_LevelMode)
                {
                    case 'D': events.Add("EvLev: 5"); break;
                    case 'E':
                    case 'I': events.Add("EvLev: 1"); break;
                    case 'C': events.Add("EvCal: !"); break;
                }
            }
            return reply;
        }

        private string PinCommand(string[] parts)
        {
            char action = parts[1][0];
            switch (action)
            {
                case 'x':
                    return "pin: 602:" + SecurityState;
                case 'g':
                    if (SecurityState != StateSuccess)
                        return Error("pin", ErrorNotAllowed);
                    return "pin: 601:" + Pin.ToString("0000", Inv);
                case 'c':
                    if (SecurityState == StateNeedPuk || SecurityState == StateLocked)
                        return Error("pin", ErrorNotAllowed);
                    if (int.Parse(parts[2], Inv) == Pin)
                    {
                        _PinFailures = 0;
                        SecurityState = StateSuccess;
                        return Ok("pin");
                    }
                    if (++_PinFailures >= PinTries)
                        SecurityState = StateNeedPuk;
                    return Error("pin", ErrorWrongPin);
                case 's':
                    if (SecurityState != StateSuccess)
                        return Error("pin", ErrorNotAllowed);
                    Pin = int.Parse(parts[2], Inv);
                    return Ok("pin");
                default:
                    return Error("pin", ErrorBadParameter);
            }
        }

        private string PukCommand(string[] parts)
        {
            char action = parts[1][0];
            switch (action)
            {
                case 'g':
                    if (SecurityState != StateSuccess)
                        return Error("puk", ErrorNotAllowed);
                    return "puk: 600:" + Puk.ToString("00000000", Inv);
                case 'c':
                    if (SecurityState == StateLocked)
                        return Error("puk", ErrorNotAllowed);
                    if (int.Parse(parts[2], Inv) == Puk)
                    {
                        _PukFailures = 0;
                        _PinFailures = 0;
                        SecurityState = StateSuccess;
                        return Ok("puk");
                    }
                    if (++_PukFailures >= PukTries)
                        SecurityState = StateLocked;
                    return Error("puk", ErrorWrongPuk);
                case 's':
                    if (SecurityState != StateSuccess)
                        return Error("puk", ErrorNotAllowed);
                    Puk = int.Parse(parts[2], Inv);
                    return Ok("puk");
                default:
                    return Error("puk", ErrorBadParameter);
            }
        }

        private string GetCommand(string[] parts)
        {
            int id = int.Parse(parts[1], Inv);
            string value;
            if (id == 602)
                value = SecurityState.ToString(Inv);
            else if (!_Values.TryGetValue(id, out value))
                return Error("get", ErrorUnknownId);
            return "get: " + id + ":" + value;
        }

        /// <summary>"set id:value"; the value keeps its written form (integer, real or #text).</summary>
        private string SetCommand(string[] parts)
        {
            string pair = string.Join(" ", parts, 1, parts.Length - 1);
            int colon = pair.IndexOf(':');
            int id = int.Parse(pair.Substring(0, colon), Inv);
            string value = pair.Substring(colon + 1);
            if (value.StartsWith("#"))
            {
                // text value
            }
            else if (value.Contains("."))
            {
                value = Real(double.Parse(value, Inv));
            }
            else
            {
                value = int.Parse(value, Inv).ToString(Inv);
            }
            switch (id)
            {
                case 106:   // channel, appended to the ESSID
                case 107:   // channel, ESSID kept
                    int channel = int.Parse(value, Inv);
                    if (channel < 1 || channel > 13)
                        return Error("set", ErrorBadParameter);
                    _Values[102] = value;
                    _Values[103] = (2407 + 5 * channel).ToString(Inv);
                    string essid = _Values[105];
                    int dash = essid.LastIndexOf('-');
                    if (dash > 0)
                        essid = essid.Substring(0, dash);
                    _Values[105] = id == 106 ? essid + "-" + channel : essid;
                    break;
                case 12:
                case 8:
                case 9:
                case 60:
                case 61:
                    // read-only values
                    return Error("set", ErrorNotAllowed);
                default:
                    _Values[id] = value;
                    break;
            }
            return Ok("set");
        }

        #endregion

        #region geometry

        /// <summary>Corrected (levelled) angles from the motor angles and the tilt.</summary>
        private Tuple<double, double> Hz_V()
        {
            UpdateMovement();
            bool compensate = _LevelMode != 'D';
            double hz = Normalize(_NiHz - (compensate ? _TiltCross : 0));
            double v = Normalize(_NiV - (compensate ? _TiltLength : 0));
            return Tuple.Create(hz, v);
        }

        private static double Normalize(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        private int LevelState()
        {
            // InclinationPlaneState: UpToDate 0 ... Disabled 5
            return _LevelMode == 'D' ? 5 : 0;
        }

        private string Angles()
        {
            Tuple<double, double> hv = Hz_V();
            return "21:" + Real(hv.Item1) + " 22:" + Real(hv.Item2) + " 23:" + Real(Normalize(_NiHz)) + " 24:" + Real(Normalize(_NiV)) + " 75:" + LevelState();
        }

        /// <summary>Distance from the sensor at the origin to the wall of the room hit by the beam.</summary>
        private double Distance()
        {
            Tuple<double, double> hv = Hz_V();
            double[] dir =
            {
                Math.Sin(hv.Item2) * Math.Cos(hv.Item1),
                Math.Sin(hv.Item2) * Math.Sin(hv.Item1),
                Math.Cos(hv.Item2)
            };
            double best = double.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-12)
                    continue;
                double wall = dir[i] > 0 ? RoomMax[i] : RoomMin[i];
                double t = wall / dir[i];
                if (t > 0 && t < best)
                    best = t;
            }
            return best;
        }

        private string Position(string cmd, string[] parts, List<string> events)
        {
            UpdateMovement();
            double niHz = _NiHz;
            double niV = _NiV;
            bool compensate = _LevelMode != 'D';
            for (int i = 1; i < parts.Length; i++)
            {
                string[] pair = parts[i].Split(':');
                int id = int.Parse(pair[0], Inv);
                double angle = double.Parse(pair[1], Inv);
                bool relative = cmd == "pr";
                switch (id)
                {
                    case 21: niHz = relative ? niHz + angle : angle + (compensate ? _TiltCross : 0); break;
                    case 22: niV = relative ? niV + angle : angle + (compensate ? _TiltLength : 0); break;
                    case 23: niHz = relative ? niHz + angle : angle; break;
                    case 24: niV = relative ? niV + angle : angle; break;
                    default: return Error(cmd, ErrorBadParameter);
                }
            }
            // the V axis cannot point into the band around the nadir; the Hz axis still turns
            double v = Normalize(niV);
            bool vBlocked = v > 3 * Math.PI / 4 && v < 5 * Math.PI / 4;
            _NiHz = Normalize(niHz);
            events.Add("EvPos: H !");
            if (vBlocked)
                return Error(cmd, ErrorVOutOfRange);
            _NiV = v;
            events.Add("EvPos: V !");
            return Ok(cmd);
        }

        private string Velocity(string[] parts)
        {
            char axis = parts[1][0];
            int percent = int.Parse(parts[2], Inv);
            if (percent < 0 || percent > 100)
                return Error("pv", ErrorBadParameter);
            UpdateMovement();
            foreach (char a in Axes(axis))
                _Velocity[a] = percent;
            return Ok("pv");
        }

        private string Direction(string[] parts)
        {
            char axis = parts[1][0];
            char dir = parts[2][0];
            if (dir != 'P' && dir != 'N')
                return Error("pd", ErrorBadParameter);
            UpdateMovement();
            foreach (char a in Axes(axis))
                _Direction[a] = dir;
            return Ok("pd");
        }

        private string Go(string[] parts)
        {
            UpdateMovement();
            foreach (char a in Axes(parts[1][0]))
            {
                if (!_MovingSince.ContainsKey(a))
                    _MovingSince[a] = DateTime.UtcNow;
            }
            return Ok("pg");
        }

        private string StopAxis(string[] parts, List<string> events)
        {
            UpdateMovement();
            foreach (char a in Axes(parts[1][0]))
            {
                _MovingSince.Remove(a);
                events.Add("EvPos: " + a + " !");
            }
            return Ok("ps");
        }

        private string MotorStatus(string[] parts)
        {
            var sb = new StringBuilder("gms:");
            foreach (char a in Axes(parts[1][0]))
            {
                sb.Append(a == 'H' ? " 521:" : " 522:");
                sb.Append(_MovingSince.ContainsKey(a) ? 1 : 0);
            }
            return sb.ToString();
        }

        private static IEnumerable<char> Axes(char axis)
        {
            if (axis == 'H' || axis == 'B')
                yield return 'H';
            if (axis == 'V' || axis == 'B')
                yield return 'V';
            if (axis != 'H' && axis != 'V' && axis != 'B')
                throw new ArgumentException("axis");
        }

        /// <summary>Moves the running axes on by the time passed since the last update.</summary>
        private void UpdateMovement()
        {
            DateTime now = DateTime.UtcNow;
            foreach (char a in new List<char>(_MovingSince.Keys))
            {
                double seconds = (now - _MovingSince[a]).TotalSeconds;
                double delta = seconds * FullSpeed * _Velocity[a] / 100.0 * (_Direction[a] == 'P' ? 1 : -1);
                if (a == 'H')
                    _NiHz = Normalize(_NiHz + delta);
                else
                    _NiV = Normalize(_NiV + delta);
                _MovingSince[a] = now;
            }
        }

        #endregion

        #region images

        private string Snapshot(string[] parts)
        {
            char resolution = parts[1][0];
            int width, height, id;
            switch (resolution)
            {
                case 'V': width = 160; height = 120; id = 200; break;
                case 'L': width = 320; height = 240; id = 200; break;
                case 'N': width = 640; height = 480; id = 201; break;
                case 'H': width = 1280; height = 960; id = 202; break;
                case 'M': width = 2752; height = 2004; id = 203; break;
                default: return Error("is", ErrorBadParameter);
            }
            byte[] jpeg = Picture(width, height);
            return string.Format(Inv, "is: 210:{0} 211:{1} {2}:#{3}", width / 2, height / 2, id, Convert.ToBase64String(jpeg));
        }

        /// <summary>
        /// The camera view: sky above the horizon, floor below it, shaded by the direction, with
        /// the crosshair in the middle.
        /// </summary>
        private byte[] Picture(int width, int height)
        {
            Tuple<double, double> hv = Hz_V();
            int shade = (int)(hv.Item1 / (2 * Math.PI) * 200) + 30;
            double horizon = (hv.Item2 - Math.PI / 2) * height + height / 2.0;
            using (var bmp = new Bitmap(width, height))
            using (var g = Graphics.FromImage(bmp))
            using (var ms = new MemoryStream())
            {
                g.Clear(Color.FromArgb(shade, shade, 255));
                int top = Math.Max(0, Math.Min(height, (int)horizon));
                g.FillRectangle(new SolidBrush(Color.FromArgb(120, shade, 60)), 0, top, width, height - top);
                g.DrawLine(Pens.Red, width / 2 - 10, height / 2, width / 2 + 10, height / 2);
                g.DrawLine(Pens.Red, width / 2, height / 2 - 10, width / 2, height / 2 + 10);
                bmp.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// 64 byte header (Hz, V, NiHz, NiV as big-endian doubles, crosshair x, y and face as
        /// big-endian shorts, zero padded) followed by a small JPEG of the view.
        /// </summary>
        private byte[] LiveImageDatagram()
        {
            Tuple<double, double> hv = Hz_V();
            byte[] jpeg = Picture(160, 120);
            var datagram = new byte[64 + jpeg.Length];
            int index = 0;
            foreach (double d in new[] { hv.Item1, hv.Item2, Normalize(_NiHz), Normalize(_NiV) })
                PutBigEndian(datagram, ref index, BitConverter.GetBytes(d));
            foreach (short s in new short[] { 80, 60, (short)(hv.Item2 < Math.PI ? 0 : 1) })
                PutBigEndian(datagram, ref index, BitConverter.GetBytes(s));
            Array.Copy(jpeg, 0, datagram, 64, jpeg.Length);
            return datagram;
        }

        private static void PutBigEndian(byte[] target, ref int index, byte[] value)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(value);
            Array.Copy(value, 0, target, index, value.Length);
            index += value.Length;
        }

        #endregion
    }
}
