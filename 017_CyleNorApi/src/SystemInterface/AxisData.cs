/*
 * Holds one positioning axis's angle, direction, velocity and state for a SensorData owner. Each
 * property setter stores its value and then calls the owner's Notify, while the constructor
 * assigns fields directly without notifying.
 */
using log4net;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.SystemInterface
{
	/// <summary>
	/// Implementation of the HI.IAxisData interface. 
	/// </summary>
public class AxisData : IAxisData
{
	/// <summary>
	/// Receives Notify after every property change, so setters need it non-null.
	/// </summary>
	private SensorData _Owner;
	private double _Angle;
	private double _NiAngle;
	private PositioningAxis _Axis;
	private PositioningDirection _Direction;
	private int _Velocity;
	private AxisState _State;

	public PositioningAxis	Axis {
		get		{ return _Axis; }
		set		{ _Axis = value; _Owner.Notify(); }
	}

	public double	Angle {
		get		{ return _Angle; }
		set		{ _Angle = value; _Owner.Notify(); }
	}

	public double	NiAngle {
		get		{ return _NiAngle; }
		set		{ _NiAngle = value; _Owner.Notify(); }
	}

	public PositioningDirection Direction {
		get		{ return _Direction; }
		set		{ _Direction = value; _Owner.Notify(); }
	}

	public int Velocity {
		get		{ return _Velocity; }
		set		{ _Velocity = value; _Owner.Notify(); }
	}

	public AxisState	State {
		get		{ return _State; }
		set		{ _State = value; _Owner.Notify(); }
	}

	#region AxisData

	public AxisData(SensorData p_Owner, PositioningAxis p_Axis, double p_Angle, PositioningDirection p_Direction, int p_Velocity)
	{
		_Owner = p_Owner;
		_Axis = p_Axis;
		_Angle = p_Angle;
		// NiAngle starts equal to the given angle; afterwards it changes only through its own
		// setter.
		_NiAngle = _Angle;
		_Direction = p_Direction;
		_Velocity = p_Velocity;
		// A new axis always starts Stopped, whatever velocity it is given.
		_State = AxisState.Stopped;
	}

	#endregion // AxisData
}
}
