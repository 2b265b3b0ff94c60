/*
 * Handles the sensor while it reports being off level. It leaves this state only when an
 * inclination event reports the plane Identical or a system message clears the OffLevel warning,
 * and both cases move to level-status retrieval. Any other event of those two kinds is logged as a
 * warning, and the state re-enters itself. Disconnect stops monitoring and then closes either the
 * live image stream or the TCP command connection. A single instance lives in a static field set
 * by Create and cleared by Delete.
 */
using System;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.EventInterface;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.GeoMath;

namespace CyleNor.Api.SystemInterface
{
    /// <summary>
    /// Summary description for StateOffLevel.
    /// </summary>
    class CStateOffLevel : CStateProcessing
    {
        static CStateOffLevel    _this   = null;
        public static new CStateOffLevel Instance { get { return _this; } }

        public static new void Create()
        {
            _this       = new CStateOffLevel();
        }


        public static new void Delete()
        {
            _this       = null;
        }

        /// <summary>
        /// Monitoring is stopped before any channel is closed. With a UDP client running, the live
        /// image is first disabled through the terminating state. Without one, the TCP connection
        /// is terminated directly.
        /// </summary>
        public override void Disconnect(StateMachineContext p_Context)
        {
            CSensorImplementation sensor   	            = (CSensorImplementation)p_Context;
            CyleNor.Api.AsyncSubsystem.Action a;
            sensor.StopDataMonitoring();
            sensor.StopChannelMonitoring();
            if (sensor.IsUdpClientRunning())
            {
                sensor.StopUdpClient();
                CActionSetImageMode action 			    = (CActionSetImageMode)p_Context.GetAction((uint)ScSystem.E_SET_IMAGE_MODE);
                action.ImageMode                        = ImageMode.LiveImageDisabled;
                p_Context.ChangeState(CStateTerminatingProcessing.Instance, action);
            }
            else
            {
                a = p_Context.GetAction((uint)ScTcpInterface.E_TERMINATE_TCP_CONNECTION);
                p_Context.ChangeState(CStateDisconnectingCommandChannel.Instance, a);
            }
        }

        /// <summary>
        /// The inclination state is updated for every event, including those that do not leave this
        /// state, and the method returns false on both paths.
        /// </summary>
        public override bool InclinationLevelChanged(StateMachineContext p_Context, SensorEventInclinationPlaneChanged p_Event)
        {
            CSensorImplementation sensor   = (CSensorImplementation)p_Context;
            SensorInterface sensorif 	   = (SensorInterface)sensor.GetInterface();

            // update the inclination plane state
            sensor.UpdateInclinationPlaneState(p_Event);
            if (    p_Event.State == InclinationPlaneState.Identical
                )
            {
                p_Context.ChangeState(CStateGettingLevelStatus.Instance);
            }
            else
            {
                sensor.Logger.Warn(
                                     String.Format(
                                                    "unhandled level event (state={0}) processed in state StateOffLevel",
                                                    p_Event.State.ToString()
                                                  )
                                  );
                p_Context.ChangeState(this);
            }
            return false;
        }

        /// <summary>
        /// The warning flags are decoded into the sensor data first, so the IsSet check below sees
        /// this message's effect. Example: a message that clears OffLevel moves to level-status
        /// retrieval. One that leaves it set is logged with its set, type and bit, and the state
        /// stays.
        /// </summary>
        public override bool SystemMessage(StateMachineContext p_Context, SensorEventSystemMessage p_Event)
        {
            CSensorImplementation sensor   = (CSensorImplementation)p_Context;
            SensorInterface sensorif 	   = (SensorInterface)sensor.GetInterface();

            // update/decode the system warnings
            sensor.UpdateSystemMessage(p_Event);
            if (    !sensorif.SensorData.IsSet(ESystemWarning.OffLevel)
                )
            {
                p_Context.ChangeState(CStateGettingLevelStatus.Instance);
            }
            else
            {
                sensor.Logger.Warn(
                                     String.Format(
                                                    "unhandled system event (state={0} type={1} bit={2}) processed in state StateOffLevel",
                                                    p_Event.MessageSet.ToString(),
                                                    p_Event.MessageType.ToString(),
                                                    p_Event.BitNumber
                                                  )
                                  );
                p_Context.ChangeState(this);
            }
            return false;
        }

        public override SensorState GetExternalState()
        {
            return SensorState.OffLevel;
        }
    }
}
