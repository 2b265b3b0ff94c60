/*
 * Declares an abstract command with no parameters whose Execute ignores the context and always
 * replies with the fixed payload "gf: !" on an empty channel name.
 */
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.Communication;
using CyleNor.Api.HardwareInterface;
using System;
using System.Collections.Generic;

namespace CyleNor.Api.CommandInterface
{
    internal abstract class CCmdGetFace : CCmd
    {
        public CCmdGetFace(string p_CommandStr, ECommand p_Command)
            : base(p_CommandStr,p_Command,new List<CToken>())
        {

        }

        public override Message Execute(StateMachineContext p_Context)
        {
            // The reply's channel name is empty, so a caller that forwards it must set ChannelName
            // itself, as the interpreter's OnMessageReceived does.
            return new Message("gf: !",String.Empty);
        }
    }
}
