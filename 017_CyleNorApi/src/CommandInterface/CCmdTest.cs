/*
 * Answers protocol commands for a test service simulator without consulting any device: each reply
 * is a literal, a random number, or a value read from SystemSettings. Each constructor passes the
 * command text, its ECommand value and its parameters to CCmd. Execute then switches on Command,
 * reads positional tokens from ValueParams or identifier-keyed tokens from DataParams, and returns
 * a Message. The message text is a short tag followed by '!', by space-separated 'id:value' pairs,
 * or by an '@E' code. PIN and PUK commands are passed to two private helpers that choose the reply
 * by action. Nothing read from parameters is stored, so a value given with SetValue never shows up
 * in a later GetValue.
 */
namespace CyleNor.Api.CommandInterface
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using System.Threading;

    using CyleNor.Api.AsyncSubsystem;
    using CyleNor.Api.Communication;
    using CyleNor.Api.Configuration;
    using CyleNor.Api.HardwareInterface;

    /// <summary>
    /// Test command message for service simulator. Single commands
    /// must exist and provide test behaviour for all integration tests
    /// </summary>
    internal class CCmdTest : CCmd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CCmdTest"/> class for test service simulator commands.
        /// </summary>
        /// <param name="p_CommandStr">
        /// network command string
        /// </param>
        /// <param name="p_Command">
        /// Enum for Command
        /// </param>
        public CCmdTest(string p_CommandStr, ECommand p_Command)
            : base(p_CommandStr, p_Command, new List<CToken>())
        {
        }

        /// <summary>
        /// Overload for commands whose parameters arrive already split into tokens; the list goes
        /// to CCmd unchanged, whereas the two-argument overload supplies an empty list.
        /// </summary>
        public CCmdTest(string p_CommandStr, ECommand p_Command, List<CToken> p_Params)
            : base(p_CommandStr, p_Command, p_Params)
        {
        }

        /// <summary>
        /// Overload for a command carrying a single raw string parameter; how that string is split
        /// into tokens is left to CCmd.
        /// </summary>
        public CCmdTest(string p_CommandStr, ECommand p_Command, string p_StringParam)
            : base(p_CommandStr, p_Command, p_StringParam)
        {
        }

        /// <summary>
        /// Overload taking identifier-keyed tokens, the same EDataIdentifier-to-CToken shape that
        /// the SetValue branch of Execute iterates through DataParams.
        /// </summary>
        public CCmdTest(string p_CommandStr, ECommand p_Command, Dictionary<EDataIdentifier, CToken> p_Params)
            : base(p_CommandStr, p_Command, p_Params)
        {
        }

        /// <summary>
        /// Get response Message for received Command
        /// </summary>
        public override Message Execute(StateMachineContext p_Context)
        {
            // Every reply built in this method and in both helpers gets this empty sender string;
            // nothing here fills it in.
            string sender = string.Empty;
            // Assigned in every branch of the switch below, default included, so the final return
            // compiles without an initial value.
            Message msg;

            // Dispatches on the ECommand value given at construction. Any branch that indexes
            // ValueParams[0] needs at least one positional parameter. Commands without a case fall
            // to default and receive the bare reply '@E0999', with no command tag.
            switch (Command)
            {
                // Ping reads no parameters and replies with the constant text 'a: !'.
                case ECommand.Ping:
                    msg = new Message("a: !", sender);
                    break;
                case ECommand.Pin:
                    {
                        // The first parameter is read as a character, and that character's numeric
                        // code is cast to EPinAction. A code with no matching action still reaches
                        // the helper, whose default branch answers it.
                        var action = (EPinAction)ValueParams[0].GetCharValue();
                        // The PIN number is optional: when only one parameter is present it
                        // becomes -1, which avoids indexing past the end of ValueParams.
                        var pin = ValueParams.Count > 1 ? ValueParams[1].GetIntValue() : -1;
                        // The reply is chosen from the action; see GetPinResponse for the strings
                        // it produces.
                        msg = this.GetPinResponse(sender, action, pin);
                        break;
                    }

                case ECommand.Puk:
                    {
                        // Same scheme as Pin: the first parameter's character code selects an
                        // EPukAction, and the second parameter, if present, is read as an int, or
                        // -1 otherwise.
                        var action = (EPukAction)ValueParams[0].GetCharValue();
                        var puk = ValueParams.Count > 1 ? ValueParams[1].GetIntValue() : -1;
                        msg = this.GetPukResponse(sender, action, puk);
                        break;
                    }

                case ECommand.SaveUserCalibration:
                    // The single calibration parameter is converted to an int and then discarded;
                    // the reply is the fixed 'suc: !'.
                    ValueParams[0].GetIntValue();
                    msg = new Message("suc: !", sender);
                    break;
                case ECommand.ResetUserCalibration:
                    // Mirrors SaveUserCalibration: one int parameter is read and dropped, and the
                    // reply is 'ruc: !'.
                    ValueParams[0].GetIntValue();
                    msg = new Message("ruc: !", sender);
                    break;
                case ECommand.GetValue:
                    {
                        // The first positional parameter is the numeric data identifier. Each case
                        // below reads it again and writes it as the id in a 'get: <id>:<value>'
                        // reply, so the reply echoes the requested id.
                        var paramId = (EDataIdentifier)ValueParams[0].GetIntValue();
                        var itemStr = new StringBuilder("get: ");
                        // In the default unchecked context the cast keeps only the low 32 bits of
                        // the UTC tick count. Two GetValue calls within the same tick therefore
                        // get equal seeds and the same random values.
                        var rand = new Random((int)DateTime.UtcNow.Ticks);
                        switch (paramId)
                        {
                            // Text values carry a '#' marker right after the colon, as here with
                            // the WLAN address from SystemSettings. Numeric values follow the
                            // colon directly.
                            case EDataIdentifier.IpAddr:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":#");
                                itemStr.Append(SystemSettings.IpAddressWlan);
                                break;
                            // The three port identifiers echo SystemSettings values rather than
                            // random ones, so repeated requests give the same result.
                            case EDataIdentifier.TcpCmdPort:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(SystemSettings.TcpCmdPort);
                                break;
                            case EDataIdentifier.TcpEvtPort:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(SystemSettings.TcpEvtPort);
                                break;
                            case EDataIdentifier.UdpCmdPort:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(SystemSettings.UdpCmdPort);
                                break;
                            // SetIp always reads back as the number 0, whatever SetValue was last
                            // given, because SetValue stores nothing.
                            case EDataIdentifier.SetIp:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append("0");
                                break;
                            // The 'e' format gives six fractional digits and an exponent of at
                            // least three digits; for example, 0.5 becomes '5.000000e-001'. The
                            // integer ids elsewhere in this method use the invariant culture, but
                            // this format uses the current culture, so the decimal separator
                            // follows the thread's culture.
                            case EDataIdentifier.HTime:
                            case EDataIdentifier.RTime:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.NextDouble().ToString("e"));
                                break;
                            // These fields answer with the identifier's own enum name after '#',
                            // so Text1 yields 'get: <id>:#Text1'.
                            case EDataIdentifier.Text1:
                            case EDataIdentifier.Text2:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":#");
                                itemStr.Append(Enum.GetName(typeof(EDataIdentifier), paramId));
                                break;
                            // These numbers are random in 0..999999998, because the bound passed
                            // to Next is exclusive, and they change on every request.
                            case EDataIdentifier.SN:
                            case EDataIdentifier.Device:
                            case EDataIdentifier.PcbNr:
                            case EDataIdentifier.Rev:
                            case EDataIdentifier.Equipment:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.Next(999999999));
                                break;
                            // Name and version strings echo the enum name after '#', the same
                            // pattern as Text1 and Text2. Here the ':' and '#' are appended
                            // separately, but the resulting text is identical.
                            case EDataIdentifier.SwName:
                            case EDataIdentifier.SwVers:
                            case EDataIdentifier.UblVers:
                            case EDataIdentifier.UbootVers:
                            case EDataIdentifier.KernelVers:
                            case EDataIdentifier.EdmVersion:
                            case EDataIdentifier.WlanCard:
                            case EDataIdentifier.WlanFreq:
                            case EDataIdentifier.WlanEssid:
                            case EDataIdentifier.UblVersion:
                            case EDataIdentifier.UbootVersion:
                            case EDataIdentifier.KernelVersion:
                            case EDataIdentifier.PDate:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append("#");
                                itemStr.Append(Enum.GetName(typeof(EDataIdentifier), paramId));
                                break;
                            // Both LED identifiers report the fixed number 0.
                            case EDataIdentifier.LedSe:
                            case EDataIdentifier.LedW:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append("0");
                                break;
                            // These identifiers get a random double in [0, 1) in 'e' format, as
                            // HTime and RTime do.
                            case EDataIdentifier.VIndTk:
                            case EDataIdentifier.CollTk:
                            case EDataIdentifier.RefT:
                            case EDataIdentifier.VInd:
                            case EDataIdentifier.VRange:
                            case EDataIdentifier.Coll20:
                            case EDataIdentifier.TiltAxis:
                            case EDataIdentifier.HzOffset:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.NextDouble().ToString("e"));
                                break;
                            // The channel is in 1..10: Next(10) yields 0..9, and 1 is added.
                            case EDataIdentifier.WlanChn:
                            case EDataIdentifier.WlanChannel:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                int rf = rand.Next(10) + 1;
                                itemStr.Append(rf.ToString());
                                break;
                            // Idle values fall in 5..7199: Next(7195) yields 0..7194, and 5 is
                            // added.
                            case EDataIdentifier.UsbKpIdle:
                            case EDataIdentifier.WlanKpIdle:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                int rv1 = rand.Next(7195) + 5;
                                itemStr.Append(rv1.ToString());
                                break;
                            // Interval values fall in 1..99: Next(99) yields 0..98, plus 1.
                            case EDataIdentifier.UsbKpInt:
                            case EDataIdentifier.WlanKpInt:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                int rv2 = rand.Next(99) + 1;
                                itemStr.Append(rv2.ToString());
                                break;
                            // Count values fall in 1..9: Next(9) yields 0..8, plus 1.
                            case EDataIdentifier.UsbKpCnt:
                            case EDataIdentifier.WlanKpCnt:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                int rv4 = rand.Next(9) + 1;
                                itemStr.Append(rv4.ToString());
                                break;
                            case EDataIdentifier.UsbKpAct:
                            case EDataIdentifier.WlanKpAct:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                int rv5 = rand.Next(1);
                                itemStr.Append(rv5.ToString());
                                break;
                            // These use the same random integer range as SN and Device above,
                            // 0..999999998.
                            case EDataIdentifier.HzMotRc:
                            case EDataIdentifier.VMotRc:
                            case EDataIdentifier.PpmA:
                            case EDataIdentifier.PpmU:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.Next(999999999));
                                break;
                            // A random double in [0, 1), formatted with 'e' like the groups above.
                            case EDataIdentifier.AOffset:
                            case EDataIdentifier.DOffset:
                            case EDataIdentifier.AddConst:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.NextDouble().ToString("e"));
                                break;
                            case EDataIdentifier.SwIncl:
                            case EDataIdentifier.SwTemp:
                            case EDataIdentifier.SwColl:
                            case EDataIdentifier.SwTiltAxis:
                            case EDataIdentifier.SwOffset:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.Next(1));
                                break;
                            // A random double in [0, 1) in 'e' format for each identifier in this
                            // group.
                            case EDataIdentifier.UsrVInd:
                            case EDataIdentifier.UsrColl:
                            case EDataIdentifier.UsrTiltAxis:
                            case EDataIdentifier.TiltLTempSlope:
                            case EDataIdentifier.TiltQTempSlope:
                            case EDataIdentifier.TiltRefTemp:
                            case EDataIdentifier.TiltXBigZero:
                            case EDataIdentifier.TiltYBigZero:
                            case EDataIdentifier.TiltBubExposure:
                            case EDataIdentifier.TiltPlaneThresh:
                            case EDataIdentifier.TiltTNormal:
                            case EDataIdentifier.TiltTFast:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.NextDouble().ToString("e"));
                                break;
                            // These two identifiers answer 0 or 1, since the bound 2 passed to
                            // Next is exclusive.
                            case EDataIdentifier.TiltTempCompEnabled:
                            case EDataIdentifier.TiltSensitivityMode:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.Next(2));
                                break;
                            // The remaining listed identifiers also get a random double in [0, 1)
                            // in 'e' format.
                            case EDataIdentifier.CamGain:
                            case EDataIdentifier.CamExp:
                            case EDataIdentifier.CamRelR:
                            case EDataIdentifier.CamRelG1:
                            case EDataIdentifier.CamRelG2:
                            case EDataIdentifier.CamRelB:
                            case EDataIdentifier.CamLasXTk:
                            case EDataIdentifier.CamLasYTk:
                            case EDataIdentifier.CamRefTemp:
                            case EDataIdentifier.CamLasX:
                            case EDataIdentifier.CamLasY:
                            case EDataIdentifier.UsrCamLasX:
                            case EDataIdentifier.UsrCamLasY:
                            case EDataIdentifier.LevExp:
                            case EDataIdentifier.LevLibX:
                            case EDataIdentifier.LevLibY:
                            case EDataIdentifier.LevRoi:
                                itemStr.Append(ValueParams[0].GetIntValue().ToString());
                                itemStr.Append(":");
                                itemStr.Append(rand.NextDouble().ToString("e"));
                                break;
                            // An identifier without a case gets '@E0996' appended straight after
                            // 'get: ', so this reply has no '<id>:' part, unlike the successful
                            // ones.
                            default:
                                itemStr.Append("@E0996");
                                break;
                        }

                        msg = new Message(itemStr.ToString(), sender);
                        break;
                    }

                case ECommand.SetValue:
                    // SetValue reads identifier-keyed parameters instead of ValueParams. Each
                    // entry's token is read with the getter for the type its identifier expects,
                    // and the result is thrown away. Nothing is stored, so GetValue keeps
                    // answering with its own fixed or random values.
                    foreach (KeyValuePair<EDataIdentifier, CToken> item in DataParams)
                    {
                        EDataIdentifier paramId = item.Key;
                        // Identifiers without a case here, such as IpAddr and the port numbers,
                        // are passed over without their tokens being read.
                        switch (paramId)
                        {
                            case EDataIdentifier.SetIp:
                                item.Value.GetIntValue();
                                break;
                            // Free text is read as a string; numeric identifiers further down are
                            // read as ints or doubles.
                            case EDataIdentifier.Text1:
                            case EDataIdentifier.Text2:
                                item.Value.GetStringValue();
                                break;
                            case EDataIdentifier.SN:
                            case EDataIdentifier.Device:
                            case EDataIdentifier.PcbNr:
                            case EDataIdentifier.Rev:
                            case EDataIdentifier.Equipment:
                                item.Value.GetIntValue();
                                break;
                            case EDataIdentifier.PDate:
                                item.Value.GetStringValue();
                                break;
                            // This group is read as ints. MotWhile appears only here; GetValue has
                            // no case for it and would answer it with '@E0996'.
                            case EDataIdentifier.MotWhile:
                            case EDataIdentifier.WlanChn:
                            case EDataIdentifier.WlanChannel:
                            case EDataIdentifier.UsbKpIdle:
                            case EDataIdentifier.UsbKpInt:
                            case EDataIdentifier.UsbKpCnt:
                            case EDataIdentifier.UsbKpAct:
                            case EDataIdentifier.WlanKpIdle:
                            case EDataIdentifier.WlanKpInt:
                            case EDataIdentifier.WlanKpCnt:
                            case EDataIdentifier.WlanKpAct:
                            case EDataIdentifier.PpmA:
                            case EDataIdentifier.PpmU:
                            case EDataIdentifier.SwIncl:
                            case EDataIdentifier.SwTemp:
                            case EDataIdentifier.SwColl:
                            case EDataIdentifier.SwTiltAxis:
                            case EDataIdentifier.SwOffset:
                                item.Value.GetIntValue();
                                break;
                            // This group is read as doubles, and GetValue answers each of these
                            // identifiers with an 'e'-formatted double.
                            case EDataIdentifier.VIndTk:
                            case EDataIdentifier.CollTk:
                            case EDataIdentifier.RefT:
                            case EDataIdentifier.VInd:
                            case EDataIdentifier.VRange:
                            case EDataIdentifier.Coll20:
                            case EDataIdentifier.TiltAxis:
                            case EDataIdentifier.HzOffset:
                            case EDataIdentifier.AOffset:
                            case EDataIdentifier.DOffset:
                            case EDataIdentifier.AddConst:
                            case EDataIdentifier.UsrVInd:
                            case EDataIdentifier.UsrColl:
                            case EDataIdentifier.UsrTiltAxis:
                            case EDataIdentifier.TiltLTempSlope:
                            case EDataIdentifier.TiltQTempSlope:
                            case EDataIdentifier.TiltXBigZero:
                            case EDataIdentifier.TiltYBigZero:
                            case EDataIdentifier.TiltBubExposure:
                            case EDataIdentifier.TiltPlaneThresh:
                            case EDataIdentifier.TiltTNormal:
                            case EDataIdentifier.TiltTFast:
                            case EDataIdentifier.CamGain:
                            case EDataIdentifier.CamExp:
                            case EDataIdentifier.CamRelR:
                            case EDataIdentifier.CamRelG1:
                            case EDataIdentifier.CamRelG2:
                            case EDataIdentifier.CamRelB:
                            case EDataIdentifier.CamLasXTk:
                            case EDataIdentifier.CamLasYTk:
                            case EDataIdentifier.CamRefTemp:
                            case EDataIdentifier.CamLasX:
                            case EDataIdentifier.CamLasY:
                            case EDataIdentifier.UsrCamLasX:
                            case EDataIdentifier.UsrCamLasY:
                            case EDataIdentifier.LevExp:
                            case EDataIdentifier.LevLibX:
                            case EDataIdentifier.LevLibY:
                            case EDataIdentifier.LevRoi:
                                item.Value.GetDoubleValue();
                                break;
                            case EDataIdentifier.TiltTempCompEnabled:
                            case EDataIdentifier.TiltSensitivityMode:
                                item.Value.GetIntValue();
                                break;
                        }
                    }

                    // The reply is 'set: !' no matter which identifiers were sent, and also when
                    // DataParams is empty.
                    msg = new Message("set: !", sender);
                    break;
                // The image, laser and position commands below read no parameters and reply with
                // their tag followed by '!'.
                case ECommand.ImageZoom:
                    msg = new Message("iz: !", sender);
                    break;
                case ECommand.ImageBrightness:
                    msg = new Message("ib: !", sender);
                    break;
                case ECommand.LaserMode:
                    msg = new Message("la: !", sender);
                    break;
                case ECommand.LevelMode:
                    // The level mode parameter is read as a string and discarded; the reply is
                    // 'lm: !'.
                    ValueParams[0].GetStringValue();
                    msg = new Message("lm: !", sender);
                    break;
                case ECommand.MeasureIncline:
                    // Builds the fixed reply 'mi: 70:1.00073e-1 71:2.98701e-2 72:2.00456e1 75:5'.
                    // The ids are formatted with the invariant culture and the values are literal
                    // text, so this reply never varies.
                    var miStr = new StringBuilder("mi: ");
                    miStr.Append(70.ToString(CultureInfo.InvariantCulture));
                    miStr.Append(":1.00073e-1 ");
                    miStr.Append(71.ToString(CultureInfo.InvariantCulture));
                    miStr.Append(":2.98701e-2 ");
                    miStr.Append(72.ToString(CultureInfo.InvariantCulture));
                    miStr.Append(":2.00456e1 ");
                    miStr.Append(75.ToString(CultureInfo.InvariantCulture));
                    miStr.Append(":5");
                    msg = new Message(miStr.ToString(), sender);
                    break;
                case ECommand.MeasureAngle:
                    // Blocks the executing thread for 500 ms before building the reply.
                    // MeasureAngle, MeasurePolar, PositionAbsolute and PositionRelative are the
                    // only commands here that wait, so their callers see a delayed answer.
                    Thread.Sleep(500);
                    // Produces 'ma: 21:3.14073e-2 22:0.98701e0 23:3.14073e-2 24:0.98701e0 75:5';
                    // ids 21 and 23 share one value, and ids 22 and 24 share another.
                    var maStr = new StringBuilder("ma: ");
                    maStr.Append(21.ToString(CultureInfo.InvariantCulture));
                    maStr.Append(":3.14073e-2 ");
                    maStr.Append(22.ToString(CultureInfo.InvariantCulture));
                    maStr.Append(":0.98701e0 ");
                    maStr.Append(23.ToString(CultureInfo.InvariantCulture));
                    maStr.Append(":3.14073e-2 ");
                    maStr.Append(24.ToString(CultureInfo.InvariantCulture));
                    maStr.Append(":0.98701e0 ");
                    maStr.Append(75.ToString(CultureInfo.InvariantCulture));
                    maStr.Append(":5");
                    msg = new Message(maStr.ToString(), sender);
                    break;
                case ECommand.MeasurePolar:
                    Thread.Sleep(500);
                    // Uses the same four pairs as MeasureAngle under the tag 'mp:', plus
                    // '31:2.00456e1' inserted before the trailing '75:5'.
                    var mpStr = new StringBuilder("mp: ");
                    mpStr.Append(21.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":3.14073e-2 ");
                    mpStr.Append(22.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":0.98701e0 ");
                    mpStr.Append(23.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":3.14073e-2 ");
                    mpStr.Append(24.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":0.98701e0 ");
                    mpStr.Append(31.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":2.00456e1 ");
                    mpStr.Append(75.ToString(CultureInfo.InvariantCulture));
                    mpStr.Append(":5");
                    msg = new Message(mpStr.ToString(), sender);
                    break;
                case ECommand.PositionVelocity:
                    msg = new Message("pv: !", sender);
                    break;
                case ECommand.PositionDirection:
                    msg = new Message("pd: !", sender);
                    break;
                case ECommand.PositionGo:
                    msg = new Message("pg: !", sender);
                    break;
                case ECommand.PositionStop:
                    msg = new Message("ps: !", sender);
                    break;
                case ECommand.GetMotorStatus:
                    // Unlike the other replies, this tag comes from CommandStr, so it echoes the
                    // command text given at construction; only the error branch uses the literal
                    // 'gms:'. For CommandStr 'gms' and axis 'B', the reply is 'gms: 521:0 522:0'.
                    var gmsStr = new StringBuilder(CommandStr);
                    gmsStr.Append(": ");
                    // The axis letter is compared case-sensitively. 'H' gives id 521, 'V' gives id
                    // 522, and 'B' gives both, each with status 0.
                    var gmsAxis = ValueParams[0].GetStringValue();
                    if (gmsAxis == "H")
                    {
                        gmsStr.Append(521.ToString(CultureInfo.InvariantCulture));
                        gmsStr.Append(":0");
                        msg = new Message(gmsStr.ToString(), sender);
                    }
                    else if (gmsAxis == "V")
                    {
                        gmsStr.Append(522.ToString(CultureInfo.InvariantCulture));
                        gmsStr.Append(":0");
                        msg = new Message(gmsStr.ToString(), sender);
                    }
                    else if (gmsAxis == "B")
                    {
                        gmsStr.Append(521.ToString(CultureInfo.InvariantCulture));
                        gmsStr.Append(":0");
                        gmsStr.Append(" ");
                        gmsStr.Append(522.ToString(CultureInfo.InvariantCulture));
                        gmsStr.Append(":0");
                        msg = new Message(gmsStr.ToString(), sender);
                    }
                    else
                    {
                        // Any other axis, including a lower-case letter, gets this fixed error
                        // reply.
                        msg = new Message("gms: @E0998", sender);
                    }

                    break;
                case ECommand.PositionAbsolute:
                    Thread.Sleep(500);
                    msg = new Message("pa: !", sender);
                    break;
                case ECommand.PositionRelative:
                    Thread.Sleep(500);
                    msg = new Message("pr: !", sender);
                    break;
                case ECommand.GetTemperature:
                    {
                        // Three constant pairs: 'gt: 51:1.9e1 52:2.0e1 53:2.1e1'.
                        var gtStr = new StringBuilder("gt: ");
                        gtStr.Append(51.ToString(CultureInfo.InvariantCulture));
                        gtStr.Append(":1.9e1 ");
                        gtStr.Append(52.ToString(CultureInfo.InvariantCulture));
                        gtStr.Append(":2.0e1 ");
                        gtStr.Append(53.ToString(CultureInfo.InvariantCulture));
                        gtStr.Append(":2.1e1");
                        msg = new Message(gtStr.ToString(), sender);
                    }

                    break;
                case ECommand.GetBattery:
                    {
                        // Two constant pairs: 'gb: 55:1.8e1 56:6'.
                        var gbStr = new StringBuilder("gb: ");
                        gbStr.Append(55.ToString(CultureInfo.InvariantCulture));
                        gbStr.Append(":1.8e1 ");
                        gbStr.Append(56.ToString(CultureInfo.InvariantCulture));
                        gbStr.Append(":6");
                        msg = new Message(gbStr.ToString(), sender);
                    }

                    break;
                default:
                    msg = new Message("@E0999", sender);
                    break;
            }

            return msg;
        }

        /// <summary>
        /// Builds the 'pin: ' reply from the action. Check and Set, along with any action not
        /// listed, answer '!'; Status answers '602:0' and Get answers '601:0000'.
        /// </summary>
        private Message GetPinResponse(string p_Sender, EPinAction p_Action, int p_Pin)
        {
            var responseContent = new StringBuilder("pin: ");

            switch (p_Action)
            {
                case EPinAction.Check:
                case EPinAction.Set:
                    responseContent.Append("!");
                    break;
                case EPinAction.Status:
                    // Append(int) formats these positive ids as plain digits, giving 'pin: 602:0'
                    // here and 'pin: 601:0000' for Get.
                    responseContent.Append(602);
                    responseContent.Append(":");
                    responseContent.Append("0");
                    break;
                case EPinAction.Get:
                    responseContent.Append(601);
                    responseContent.Append(":");
                    responseContent.Append("0000");
                    break;
                default:
                    responseContent.Append("!");
                    break;
            }

            return new Message(responseContent.ToString(), p_Sender);
        }

        /// <summary>
        /// Builds the 'puk: ' reply the same way: Get answers 'puk: 600:10000000', and every other
        /// action value, listed or not, answers 'puk: !'.
        /// </summary>
        private Message GetPukResponse(string p_Sender, EPukAction p_Action, int p_Puk)
        {
            var responseContent = new StringBuilder("puk: ");

            switch (p_Action)
            {
                case EPukAction.Check:
                    responseContent.Append("!");
                    break;
                case EPukAction.Get:
                    responseContent.Append(600);
                    responseContent.Append(":");
                    responseContent.Append("10000000");
                    break;
                case EPukAction.Set:
                    responseContent.Append("!");
                    break;
                default:
                    responseContent.Append("!");
                    break;
            }

            return new Message(responseContent.ToString(), p_Sender);
        }
    }
}
