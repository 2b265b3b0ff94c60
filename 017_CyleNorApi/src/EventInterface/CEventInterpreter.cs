/*
 * Turns text messages from a sensor event connection into typed sensor events and passes them to
 * one subscriber. It also runs a ping whose reply arrives on that same channel. When the connector
 * reports data, ReadEvents pulls a batch, Translate picks a parser by payload prefix, and each
 * non-null result goes out through EventReceived. Ping sends "a" and returns a SyncObject, which
 * Translate completes when an "a" payload comes back. At most one ping is tracked at a time, in
 * _SyncObj under _Guard.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CyleNor.Api.Logging;
using CyleNor.Api.Communication;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.EventInterface
{
  internal class CEventInterpreter
  {
    public EventReceivedHandler EventReceived;
    private readonly ILog _Logger;
    private readonly CConnector _Connector;
    private readonly object _Guard = new object();
    private Queue<ISensorEvent> _EventQueue;
    private readonly IForwarder _Forwarder;
    /// <summary>
    /// The pending ping, if any. Exec sets it; a ping reply, Abort, or a failed send clears it,
    /// always under _Guard.
    /// </summary>
    private SyncObject<Message> _SyncObj;

    /// <summary>
    /// Chains to the logger-only constructor first, so the logger and queue exist before the
    /// DataReceived subscription can deliver data. The connection manager must be a CConnector, or
    /// the cast throws InvalidCastException.
    /// </summary>
    public CEventInterpreter(IConnectionManager p_Connector, ILog p_Logger) : this(p_Logger)
    {
      _Connector = (CConnector) p_Connector;
      _Connector.DataReceived += OnDataReceived;
      _Forwarder = new CTcpForwarder(p_Logger, p_Connector);
    }

    public CEventInterpreter(ILog p_Logger)
    {
      _Logger = p_Logger;
      _EventQueue = new Queue<ISensorEvent>(4);
    }

    public SyncObject<Message> Ping(string p_ConnectionName)
    {
      var msg = new Message("a", p_ConnectionName);
      return Exec(msg);
    }

    public void Abort()
    {
      lock(_Guard)
      {
        if (_SyncObj != null)
        {
          _SyncObj.SignalCompletion();
          _SyncObj = null;
        }
      }

      _Forwarder.Abort();
      _Logger.Warn("event interpreter aborted");
    }

    /// <summary>
    /// Registers the SyncObject as pending before sending, so a reply that races the send still
    /// finds it. If a ping is already pending, the new object gets ExceptionInvalidUsage attached
    /// and the earlier one stays registered. A failed send unregisters the object only if it still
    /// belongs to this call, then rethrows. The connection is released on every path.
    /// </summary>
    private SyncObject<Message> Exec(Message p_Command)
    {
      var syncObj = new SyncObject<Message>();

      lock (_Guard)
      {
        if (_SyncObj == null)
        {
          _SyncObj = syncObj;
        }
        else
        {
          syncObj.AttachException(new ExceptionInvalidUsage());
        }
      }
      var connection = p_Command.ChannelName;
      try
      {
        _Forwarder.SendMsg(connection, p_Command);
      }
      catch
      {
        lock (_Guard)
        {
          if (_SyncObj == syncObj)
          {
            _SyncObj = null;
          }
        }
        throw;
      }
      finally
      {
        _Connector.ReleaseConnection(connection);
      }
      return syncObj;
    }

    /// <summary>
    /// Translates one batch in order and skips null results. An exception from any message stops
    /// the rest of the batch.
    /// </summary>
    private void ReadEvents(IConnectionManager p_ConnectionManager, string p_Connection)
    {
      var reader = new CTcpReceiver(_Logger, p_Connection, (CConnector)p_ConnectionManager);
      var events = reader.ReceiveMsgs();
      for (var i = 0; i < events.Length; i++)
      {
        var evt = Translate(events[i]);
        if (null != evt)
        {
          _QueueEvent(evt);
        }
      }
    }

    /// <summary>
    /// Chooses a branch by the payload's leading keyword; no prefix is a prefix of another, so
    /// branch order does not change the result. Returns null for a ping reply and for unknown
    /// payloads, which are only logged. The helpers throw ExceptionEventInterface on malformed
    /// payloads.
    /// </summary>
    public ISensorEvent Translate(Message p_Message)
    {
      ISensorEvent ret = null;
      _Logger.Debug("translating event: " + p_Message.Payload);
      if (p_Message.Payload.StartsWith("EvPos"))
      {
        int errorCode;
        PositioningAxis axis;
        _GetPositionEventParams(p_Message.Payload, out axis, out errorCode);
        ret = new SensorEventMotorStopped(errorCode, axis);
      }
      else if (p_Message.Payload.StartsWith("EvLine"))
      {
        var level = _GetPowerLevel(p_Message.Payload);
        ret = new SensorEventBatteryStateChanged(level);
      }
      else if (p_Message.Payload.StartsWith("EvBat"))
      {
        var level = 0;
        ret = new SensorEventBatteryStateChanged(level);
      }
      else if (p_Message.Payload.StartsWith("EvKey"))
      {
        RemoteControlKey key;
        ERemoteControlKeyAction keyAction;
        _GetRemoteControlKeyActionArgs(p_Message.Payload, out key, out keyAction);
        ret = new SensorEventRemoteControlKeyPressed(key, keyAction);
      }
      else if (p_Message.Payload.StartsWith("EvLev"))
      {
        var state = _GetInclinationPlaneState(p_Message.Payload);
        ret = new SensorEventInclinationPlaneChanged(state);
      }
      else if (p_Message.Payload.StartsWith("EvMsg"))
      {
        ESystemMessage msgType;
        int msgNum;
        bool isSet;
        _GetSystemMessageArgs(p_Message.Payload, out msgType, out msgNum, out isSet);
        ret = new SensorEventSystemMessage(msgType, msgNum, isSet);
      }
      else if (p_Message.Payload.StartsWith("EvCal"))
      {
        int errorCode;
        _GetCalibrationEventArgs(p_Message.Payload, out errorCode);
        ret = new SensorEventCalibration(errorCode);
      }
      else if (p_Message.Payload.Equals("a"))
      {
        // An exact "a" is the reply to Ping. Completing and clearing the pending object lets the
        // next Ping register.
        lock (_Guard)
        {
          if (_SyncObj != null)
          {
            _SyncObj.SignalCompletion();
            _SyncObj = null;
          }
          else
          {
            _Logger.Warn(string.Format("unexpectedly received {0} on event channel", p_Message.Payload));
          }
        }
      }
      else
      {
        _Logger.Warn(string.Format("unsupported event received: {0}", p_Message.Payload));
      }
      return ret;
    }

    /// <summary>
    /// Regex.Split on a pattern that matches the whole string returns an empty string, then the
    /// captured groups, then another empty string, so group 1 sits at index 1. Example: "EvLev: 4"
    /// splits to ["", "4", ""] and gives state 4.
    /// </summary>
    private InclinationPlaneState _GetInclinationPlaneState(string p_Event)
    {
      const string pattern ="EvLev[:]\\s+([123456])$";
      var regex = new Regex(pattern);
      InclinationPlaneState state;
      if (regex.IsMatch(p_Event))
      {
        var split = regex.Split(p_Event);
        const int valueLocation = 1;
        var value = Convert.ToInt32(split[valueLocation], 10);
        state = (InclinationPlaneState)value;
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, p_Event.Length);
      }
      return state;
    }

    /// <summary>
    /// Example: "EvMsg: sW 12" gives isSet true, Warning, number 12. "EvMsg: cF 3" gives isSet
    /// false, Error, number 3.
    /// </summary>
    private void _GetSystemMessageArgs(string p_Event, out ESystemMessage p_MessageType, out int p_MessageNumber, out bool p_isSet)
    {
      const string pattern = "EvMsg[:]\\s+([sc])([FW])\\s+(\\d+)$";
      var regex = new Regex(pattern);
      if (regex.IsMatch(p_Event))
      {
        var split = regex.Split(p_Event);
        const int modeLocation = 1;
        if (split[modeLocation] == "s")
        {
          p_isSet = true;
        }
        else if (split[modeLocation] == "c")
        {
          p_isSet = false;
        }
        else
        {
          throw new ExceptionEventInterface(p_Event, p_Event.Length);
        }
        const int typeLocation = 2;
        if (split[typeLocation] == "F")
        {
          p_MessageType = ESystemMessage.Error;
        }
        else if (split[typeLocation] == "W")
        {
          p_MessageType = ESystemMessage.Warning;
        }
        else
        {
          throw new ExceptionEventInterface(p_Event, p_Event.Length);
        }
        const int numLocation = 3;
        p_MessageNumber = Convert.ToInt32(split[numLocation], 10);
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, p_Event.Length);
      }
    }

    /// <summary>
    /// Example: "EvKey: 3 u" and "EvKey: 3u" both give key 3 with action Up; a trailing d gives
    /// Down.
    /// </summary>
    private void _GetRemoteControlKeyActionArgs(string p_Event, out RemoteControlKey p_Key, out ERemoteControlKeyAction p_KeyAction)
    {
      const string pattern = "EvKey[:]\\s+(\\d+)\\s*([ud])$";
      var regex = new Regex(pattern);
      if (regex.IsMatch(p_Event))
      {
        var split = regex.Split(p_Event);
        const int keyLocation = 1;
        var key = Convert.ToInt32(split[keyLocation], 10);
        p_Key = new RemoteControlKey(key);
        const int actionLocation = 2;
        if (split[actionLocation] == "u")
        {
          p_KeyAction = ERemoteControlKeyAction.Up;
        }
        else if (split[actionLocation] == "d")
        {
          p_KeyAction = ERemoteControlKeyAction.Down;
        }
        else
        {
          throw new ExceptionEventInterface(p_Event, p_Event.Length - 1);
        }
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, p_Event.Length);
      }
    }

    /// <summary>
    /// "con" followed by exactly one more character gives 6; "dis" followed by one character gives
    /// 5. Any other text throws.
    /// </summary>
    private int _GetPowerLevel(string p_Event)
    {
      var regex = new Regex("EvLine[:]\\s+con.$");
      var regex2 = new Regex("EvLine[:]\\s+dis.$");
      int ret;
      if (regex.IsMatch(p_Event))
      {
        ret = 6;
      }
      else if (regex2.IsMatch(p_Event))
      {
        ret = 5;
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, p_Event.Length - 4);
      }
      return ret;
    }

    private void _GetPositionEventParams(string p_Event, out PositioningAxis p_Axis, out int p_ErrorCode)
    {
      const string axisPattern = "[HV]";
      const string pattern = @"^EvPos:\s+(" + axisPattern + @")\s+(\S+)$";
      var regex = new Regex(pattern);
      if (regex.IsMatch(p_Event))
      {
        var split = regex.Split(p_Event);
        const int axisLocation = 1;
        p_Axis = GetAxis(p_Event, split[axisLocation]);
        var errorLocation = axisLocation + 1;
        p_ErrorCode = _GetReturnCode(split[errorLocation]);
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, 8);
      }
    }

    private void _GetCalibrationEventArgs(string p_Event, out int p_ErrorCode)
    {
      const string pattern = @"^EvCal:\s+(\S+)$";
      var regex = new Regex(pattern);
      if (regex.IsMatch(p_Event))
      {
        var split = regex.Split(p_Event);
        const int errorLocation = 1;
        p_ErrorCode = _GetReturnCode(split[errorLocation]);
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, 8);
      }
    }

    private int _GetReturnCode(string p_RetStr)
    {
      int ret = 0;
      if (p_RetStr != "!")
      {
        ret = _GetErrorCode(p_RetStr);
      }
      return ret;
    }

    private PositioningAxis GetAxis(string p_Event, string p_AxisStr)
    {
      PositioningAxis ret;
      if (p_AxisStr.Equals(Convert.ToString('B')))
      {
        ret = PositioningAxis.Both;
      }
      else if (p_AxisStr.Equals(Convert.ToString('H')))
      {
        ret = PositioningAxis.Horizontal;
      }
      else if (p_AxisStr.Equals(Convert.ToString('V')))
      {
        ret = PositioningAxis.Vertical;
      }
      else
      {
        throw new ExceptionEventInterface(p_Event, 8);
      }
      return ret;
    }

    private int _GetErrorCode(string p_ErrorStr)
    {
      const string pattern = @"^@E(\d+)$";
      var regex = new Regex(pattern);
      int ret;
      if (regex.IsMatch(p_ErrorStr))
      {
        var split = regex.Split(p_ErrorStr);
        const int codeLocation = 1;
        ret = Convert.ToInt32(split[codeLocation], 10);
      }
      else
      {
        throw new ExceptionEventInterface(p_ErrorStr, 0);
      }
      return ret;
    }

    /// <summary>
    /// Always returns true. Any exception from reading, parsing or the subscriber is logged here
    /// and does not propagate to the connector.
    /// </summary>
    private bool OnDataReceived(IConnectionManager p_ConnectionManager, string p_Connection)
    {
      try
      {
        ReadEvents(p_ConnectionManager, p_Connection);
      }
      catch (Exception ex)
      {
        _Logger.Error("error interpreting event!", ex);
      }
      return true;
    }

    /// <summary>
    /// Dequeue runs before the handler is invoked, so the queue is already empty if the handler
    /// throws. With no subscriber the event is dropped with a warning.
    /// </summary>
    private void _QueueEvent(ISensorEvent p_Event)
    {
      _EventQueue.Enqueue(p_Event);
      if (EventReceived != null)
      {
        EventReceived.Invoke(this, _EventQueue.Dequeue());
      }
      else
      {
        var discarded = _EventQueue.Dequeue();
        _Logger.Warn(string.Format("discarded queued event of type={0}", discarded.EventType.ToString()));
      }

    }
  }
}
