/*
 * SensorData keeps the last known state of one sensor: image, laser and level settings, network
 * and identity values, battery state, error and warning bit masks, and one AxisData record per
 * axis. Each property setter stores its value and calls Notify, which raises SensorDataChanged
 * with SensorState.Undefined. State is different: it raises the event only on a real change and
 * passes the new state. The constructor calls Reset, which restores every default.
 */
using System;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
  public class SensorData : ISensorData
  {
    /// <summary>
    /// This event is fired when the Sensor's data changes.
    /// </summary>
    public event SensorDataChangedHandler SensorDataChanged;

    private CyleNor.Api.HardwareInterface.ImageZoom _ImageZoom;
    public CyleNor.Api.HardwareInterface.ImageZoom ImageZoom
    {
      get { return _ImageZoom; }
      set
      {
        _ImageZoom = value;
        Notify();
      }
    }

    private CyleNor.Api.HardwareInterface.ImageBrightness _ImageBrightness;
    public CyleNor.Api.HardwareInterface.ImageBrightness ImageBrightness
    {
      get { return _ImageBrightness; }
      set
      {
        _ImageBrightness = value;
        Notify();
      }
    }

    private CyleNor.Api.HardwareInterface.ImageMode _ImageMode;
    public CyleNor.Api.HardwareInterface.ImageMode ImageMode
    {
      get { return _ImageMode; }
      set
      {
        _ImageMode = value;
        Notify();
      }
    }

    private CyleNor.Api.HardwareInterface.LaserMode _LaserMode;
    public CyleNor.Api.HardwareInterface.LaserMode LaserMode
    {
      get { return _LaserMode; }
      set
      {
        _LaserMode = value;
        Notify();
      }
    }

    private CyleNor.Api.HardwareInterface.LevelMode _LevelMode;
    public CyleNor.Api.HardwareInterface.LevelMode LevelMode
    {
      get { return _LevelMode; }
      set
      {
        _LevelMode = value;
        Notify();
      }
    }

    private CyleNor.Api.HardwareInterface.TiltSensorMode _LevelSensitivity;
    public CyleNor.Api.HardwareInterface.TiltSensorMode LevelSensitivity
    {
      get { return _LevelSensitivity; }
      set
      {
        _LevelSensitivity = value;
        Notify();
      }
    }

    private CyleNor.Api.GeoMath.InclinationPlaneState _InclinationPlaneState;
    public CyleNor.Api.GeoMath.InclinationPlaneState InclinationPlaneState
    {
      get { return _InclinationPlaneState; }
      set
      {
        _InclinationPlaneState = value;
        Notify();
      }
    }

    public VerticalAxisFace Face
    {
      // Face is computed on each read from the vertical axis angle, not stored.
      get { return Definitions.GetFace(AxisData(PositioningAxis.Vertical).Angle); }
    }

    private string _sensorIp;
    public string SensorIp
    {
      get
      {
        return _sensorIp;
      }
      set
      {
        _sensorIp = value;
        Notify();
      }
    }

    private SensorBatteryState _BatteryState;
    public SensorBatteryState BatteryState
    {
      get { return _BatteryState; }
      set
      {
        _BatteryState = value;
        Notify();
      }
    }

    private int _SerialNumber;
    public int SerialNumber
    {
      get { return _SerialNumber; }
      set
      { 
        _SerialNumber = value;
        Notify();
      }
    }

    private int _EquipmentNumber;
    public int EquipmentNumber
    {
      get { return _EquipmentNumber; }
      set
      {
        _EquipmentNumber = value;
        Notify();
      }
    }

    private int _WlanChannelNumber;
    public int WlanChannelNumber
    {
      get { return _WlanChannelNumber; }
      set
      {
        _WlanChannelNumber = value;
        Notify();
      }
    }

    private double _OperatingHours;
    public double OperatingHours
    {
      get { return _OperatingHours; }
      set
      {
        _OperatingHours = value;
        Notify();
      }
    }

    private SensorState _State;
    public SensorState State
    {
      get { return _State; }
      set
      {
        // State is the only setter that skips equal values, so listeners never see a repeated
        // state.
        if (value == _State) return;
        _State = value;
        Notify(_State);
      }
    }

    private int _PinState;
    public bool SecurityEnabled
    {
      // Any nonzero pin state counts as enabled, for example 1 or -1.
      get { return _PinState != 0; }
    }

    public int PinState
    {
      set
      {
        // PinState is write-only and calls no Notify, so a change to SecurityEnabled raises no
        // event.
        if (value != _PinState)
          _PinState = value;
      }
    }

    public CyleNor.Api.GeoMath.SensorDirection SensorDirection
    {
      get
      {
        // A new SensorDirection is built on each read from both axes' Angle and NiAngle values.
        // The last argument is 5 only when LevelMode is Disabled, and 1 otherwise.
        return
          new CyleNor.Api.GeoMath.SensorDirection(
            _HAxisData.Angle,
            _VAxisData.Angle,
            _HAxisData.NiAngle,
            _VAxisData.NiAngle,
            _LevelMode == LevelMode.Disabled ? 5 : 1); // If no level driving mode is activated (as by default) no compensator tilt problem is to be considered
      }
    }

    private AxisData _HAxisData;
    private AxisData _VAxisData;

    public SensorData()
    {
      Reset();
    }

    public IAxisData AxisData(PositioningAxis p_Axis)
    {
      // Any PositioningAxis value other than Horizontal or Vertical yields null, and callers must
      // check for it.
      switch (p_Axis)
      {
        case PositioningAxis.Horizontal: return _HAxisData;
        case PositioningAxis.Vertical: return _VAxisData;
        default: return null;
      }
    }

    public void Reset()
    {
      // Reset writes the backing fields directly, so none of these assignments raises an event,
      // including the change of State to Disconnected.
      _State = SensorState.Disconnected;
      _PinState = 0;
      _ImageZoom = Api.HardwareInterface.ImageZoom.Normal;
      _ImageBrightness = Api.HardwareInterface.ImageBrightness.Normal;
      _ImageMode = Api.HardwareInterface.ImageMode.LiveImageDisabled;
      _LaserMode = Api.HardwareInterface.LaserMode.Off;
      _LevelMode = Api.HardwareInterface.LevelMode.Disabled;
      _LevelSensitivity = Api.HardwareInterface.TiltSensorMode.Rugged;
      _InclinationPlaneState = Api.GeoMath.InclinationPlaneState.Undefined;
      _sensorIp = CyleNor.Api.Configuration.SystemSettings.IpAddressWlan;
      _BatteryState = new SensorBatteryState(0, Int32.MinValue);
      _SerialNumber = -1;
      _EquipmentNumber = -1;
      _WlanChannelNumber = -1;
      _OperatingHours = Double.NaN;
      // Each axis record is given this sensor as its first constructor argument.
      _HAxisData = new AxisData(this, PositioningAxis.Horizontal, Double.NaN, PositioningDirection.Positive, -1);
      _VAxisData = new AxisData(this, PositioningAxis.Vertical, Double.NaN, PositioningDirection.Positive, -1);
      // SetErrors and SetWarnings each call Notify, so a Reset after construction raises
      // SensorDataChanged twice, both times with Undefined.
      SetErrors(0);
      SetWarnings(0);
    }

    private ushort _SystemErrors;
    public void SetErrors(ushort p_ErrorBits)
    {
      _SystemErrors = p_ErrorBits;
      Notify();
    }
    public ushort GetErrors()
    {
      return _SystemErrors;
    }

    public void Set(ESystemError p_Error)
    {
      // Set ORs the flag's bits into the mask and leaves other bits as they are. For example,
      // 0x0001 | 0x0004 gives 0x0005. The ushort cast drops any bits above 16.
      _SystemErrors |= (ushort)(int)p_Error;
      Notify();
    }
    public void Clear(ESystemError p_Error)
    {
      ushort error = (ushort)(int)p_Error;
      // The complement of a ushort is an int, so the result is cast back to ushort. For example,
      // 0x0005 & ~0x0004 gives 0x0001.
      _SystemErrors &= (ushort)~error;
      Notify();
    }
    public bool IsSet(ESystemError p_Error)
    {
      // IsSet returns true when any bit of the flag is set. A flag with several bits therefore
      // reads as set even if only one of them is present.
      int value = _SystemErrors & (ushort)(int)p_Error;
      return value > 0;
    }

    private ushort _SystemWarnings;
    public void Set(ESystemWarning p_Warning)
    {
      // Warnings use the same bit logic as errors but keep a separate mask.
      _SystemWarnings |= (ushort)(int)p_Warning;
      Notify();
    }
    public void SetWarnings(ushort p_WarningBits)
    {
      _SystemWarnings = p_WarningBits;
      Notify();
    }
    public ushort GetWarnings()
    {
      return _SystemWarnings;
    }
    public void Clear(ESystemWarning p_Warning)
    {
      ushort warning = (ushort)(int)p_Warning;
      _SystemWarnings &= (ushort)~warning;
      Notify();
    }
    public bool IsSet(ESystemWarning p_Warning)
    {
      int value = _SystemWarnings & (ushort)(int)p_Warning;
      return value > 0;
    }

    internal AxisData AccessibleAxisData(PositioningAxis p_Axis)
    {
      // Both fields are of the concrete AxisData type, so this cast holds for Horizontal and
      // Vertical. For any other axis, the null result passes through unchanged.
      return (AxisData)AxisData(p_Axis);
    }

    internal void Notify(SensorState p_NewState)
    {
      // The null check skips raising the event when there are no subscribers, as in the
      // constructor's call to Reset.
      if (SensorDataChanged != null)
        SensorDataChanged(this, p_NewState);
    }

    internal void Notify()
    {
      // Undefined marks a data change that carries no new sensor state.
      Notify(SensorState.Undefined);
    }

  }
}
