/*
 * Turns a parsed relative positioning command into a map from axis to angle and into the message
 * returned for execution. AnglesToMove walks the base class's AxesToMove and reads each value
 * through Angle, so only axes given a non-NaN value appear.
 */
#region References

using System.Collections.Generic;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;

#endregion

namespace CyleNor.Api.CommandInterface
{
    internal abstract class CCmdPositionRelative : CCmdPosition
    {
        public Dictionary<PositioningAxis, double> AnglesToMove
        {
            get
            {
                // A new map is built on every read; for a lone V=3 parameter it holds only
                // Vertical with 3.
                var l_Angles = new Dictionary<PositioningAxis, double>();
                var l_Axes = AxesToMove;
                foreach (var l_Axis in l_Axes)
                {
                    l_Angles.Add(l_Axis, Angle(l_Axis));
                }
                return l_Angles;
            }
        }

        //#######################################################################

        public CCmdPositionRelative(string p_CommandStr, ECommand p_Command,
                                    Dictionary<EDataIdentifier, CToken> p_Params)
            : base(p_CommandStr, p_Command, p_Params)
        {}

        // Common method
        public override Message Execute(StateMachineContext p_Context)
        {
            // The message is the same fixed text with an empty second argument, whatever angles
            // were parsed.
            const string l_Function = "pr: !";
            var l_Msg = new Message(l_Function, string.Empty);
            return l_Msg;
        }
    }
}
