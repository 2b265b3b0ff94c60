/*
 * Holds one lexical token produced for the command parser: its kind, its raw value and the
 * position it was created with. The typed getters convert the raw value on demand through
 * System.Convert or a direct cast, so a value that does not fit the requested type throws at the
 * call rather than when the token is built. GetCommandValue maps the command mnemonics that the
 * interpreter sends back to ECommand values.
 */
using System;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    internal class CToken
    {
        #region fields

        private ETokenKind _Kind;
        private int _Position;
        private object _Value;

        #endregion

        #region properties

        public ETokenKind Kind
        {
            get
            {
                return _Kind;
            }
        }

        /// <summary>
        /// Despite its name, it returns the position passed to the constructor.
        /// </summary>
        public int Length
        {
            get
            {
                return _Position;
            }
        }

        #endregion

        #region constructors

        public CToken(ETokenKind p_Kind, object p_Value, int p_Position)
        {
            _Kind = p_Kind;
            _Value = p_Value;
            _Position = p_Position;
        }

        #endregion

        #region methods

        public double GetDoubleValue()
        {
            return Convert.ToDouble(_Value);
        }

        public int GetIntValue()
        {
            return Convert.ToInt32(_Value);
        }

        public UInt16 GetUInt16Value()
        {
            return Convert.ToUInt16(_Value);
        }

        public string GetStringValue()
        {
            return Convert.ToString(_Value);
        }

        public char[] GetCharsValue()
        {
            // A direct cast, so it throws InvalidCastException unless the stored value really is a
            // char array.
            return (char[])_Value;
        }

        public char GetCharValue()
        {
            return Convert.ToChar(_Value);
        }

        /// <summary>
        /// Same conversion as GetIntValue; only the name differs to mark error tokens.
        /// </summary>
        public Int32 GetErrorValue()
        {
            return Convert.ToInt32(_Value);
        }

        /// <summary>
        /// The match is exact and case-sensitive. It covers the same mnemonics that
        /// CCommandInterpreter writes, from "a" to "gb". Any other text, including an uppercase
        /// form, yields ECommand.Invalid instead of throwing.
        /// </summary>
        public ECommand GetCommandValue()
        {
            ECommand l_Cmd;
            string l_Str = Convert.ToString(_Value);
            if (l_Str == "a")
            {
                l_Cmd = ECommand.Ping;
            }
            else if (l_Str == "pin")
            {
                l_Cmd = ECommand.Pin;
            }
            else if (l_Str == "puk")
            {
                l_Cmd = ECommand.Puk;
            }
            else if (l_Str == "b")
            {
                l_Cmd = ECommand.PowerOff;
            }
            else if (l_Str == "get")
            {
                l_Cmd = ECommand.GetValue;
            }
            else if (l_Str == "set")
            {
                l_Cmd = ECommand.SetValue;
            }
            else if (l_Str == "suc")
            {
                l_Cmd = ECommand.SaveUserCalibration;
            }
            else if (l_Str == "ruc")
            {
                l_Cmd = ECommand.ResetUserCalibration;
            }
            else if (l_Str == "im")
            {
                l_Cmd = ECommand.ImageMode;
            }
            else if (l_Str == "iz")
            {
                l_Cmd = ECommand.ImageZoom;
            }
            else if (l_Str == "ib")
            {
                l_Cmd = ECommand.ImageBrightness;
            }
            else if (l_Str == "is")
            {
                l_Cmd = ECommand.ImageSnap;
            }
            else if (l_Str == "la")
            {
                l_Cmd = ECommand.LaserMode;
            }
            else if (l_Str == "lm")
            {
                l_Cmd = ECommand.LevelMode;
            }
            else if (l_Str == "mi")
            {
                l_Cmd = ECommand.MeasureIncline;
            }
            else if (l_Str == "ma")
            {
                l_Cmd = ECommand.MeasureAngle;
            }
            else if (l_Str == "mp")
            {
                l_Cmd = ECommand.MeasurePolar;
            }
            else if (l_Str == "pd")
            {
                l_Cmd = ECommand.PositionDirection;
            }
            else if (l_Str == "pv")
            {
                l_Cmd = ECommand.PositionVelocity;
            }
            else if (l_Str == "pr")
            {
                l_Cmd = ECommand.PositionRelative;
            }
            else if (l_Str == "pa")
            {
                l_Cmd = ECommand.PositionAbsolute;
            }
            else if (l_Str == "pg")
            {
                l_Cmd = ECommand.PositionGo;
            }
            else if (l_Str == "ps")
            {
                l_Cmd = ECommand.PositionStop;
            }
            else if (l_Str == "gf")
            {
                l_Cmd = ECommand.GetFace;
            }
            else if (l_Str == "gms")
            {
                l_Cmd = ECommand.GetMotorStatus;
            }
            else if (l_Str == "gt")
            {
                l_Cmd = ECommand.GetTemperature;
            }
            else if (l_Str == "gb")
            {
                l_Cmd = ECommand.GetBattery;
            }
            else
            {
                l_Cmd = ECommand.Invalid;
            }
            return l_Cmd;
        }

        #endregion
    }
}
