/*
 * Holds the connection and timing settings the API shares as static members: addresses, ports,
 * timeouts, a peer identifier, a map from key names to numbers, and polling intervals. Constants
 * are fixed at compile time. The UDP command port, the TCP timeout and the data interval have
 * static setters, so a change made anywhere applies to every later reader in the process.
 */
using System.Collections.Generic;

namespace CyleNor.Api.Configuration
{
  public static class SystemSettings
  {
    // define as string instead of as IPAddress because it is required to be a compile time constant:
    private const string _IpAddressRndis = "192.168.86.81";

    private static string _IpAddressWlan = "192.168.87.81";
    /// <summary>
    /// Starts equal to the TCP command port, but can be changed through UdpCmdPort.
    /// </summary>
    private static int _UdpCmdPort = 22222;
    private static int _TcpTimeoutMs = 5000;
    private const int _TcpCmdPort = 22222;
    private const int _TcpEvtPort = 22223;
    private const int _UdpTimeoutMs = 200;
    private const string _PeerID = "CyleNor-Sensor";
    private const bool _SensorInitEnabled = true;
    /// <summary>
    /// The property returns this same instance, so entries added or changed through it are seen by
    /// all callers; readonly fixes only the reference.
    /// </summary>
    private static readonly Dictionary<string, int> _RemoteControlKeyMapping = new Dictionary<string, int>{{"Up", 1}, {"Down", 2}, {"Right", 3}, {"Left", 4}, {"Dist", 5}};
    private const int _GetImageIntervalMs = 100;
    private static int _GetDataIntervalMs = 30000;

    public static string IpAddressWlan
    {
      get { return _IpAddressWlan; }
    }

    public static string IpAddressRndis
    {
      get { return _IpAddressRndis; }
    }

    internal static int TcpCmdPort
    {
      get { return _TcpCmdPort; }
    }

    internal static int TcpEvtPort
    {
      get { return _TcpEvtPort; }
    }

    internal static int UdpCmdPort
    {
      get { return _UdpCmdPort; }
      set { _UdpCmdPort = value; }
    }

    internal static int TcpTimeout
    {
      get { return _TcpTimeoutMs; }
      set { _TcpTimeoutMs = value; }
    }

    internal static int UdpTimeout
    {
      get { return _UdpTimeoutMs; }
    }

    internal static string PeerID
    {
      get { return _PeerID; }
    }
  
    internal static bool SensorInitEnabled
    {
      get { return _SensorInitEnabled; }
    }

    internal static Dictionary<string, int> RemoteControlKeyMapping
    {
      get { return _RemoteControlKeyMapping; }
    }

    internal static int GetImageInterval
    {
      get { return _GetImageIntervalMs; }
    }

    internal static int GetDataInterval
    {
      get { return _GetDataIntervalMs; }
      set { _GetDataIntervalMs = value; }
    }
  }
}
