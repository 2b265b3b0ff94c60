using System;
using System.Threading.Tasks;
using CyleNor.Api.CommandInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.EventInterface;
using CyleNor.Api.GeoMath;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Logging;
using Xunit;

namespace CyleNor.Api.Tests
{
    /// <summary>Rules of the reply lexer and parser and of the event texts.</summary>
    public class ProtocolTests
    {
        private static Response Parse(string reply)
        {
            return (Response)new CParser(null).Translate(reply);
        }

        [Fact]
        public void DataReplyFillsTheBuilderOfItsCommand()
        {
            Response r = Parse("mp: 21:1.5 22:2 23:-2.5e-1 31:1.25e+001 75:5");
            var point = (SensorPoint)r.Result;
            Assert.False(r.IsError);
            Assert.Equal(1.5, point.Hz);
            Assert.Equal(2.0, point.V);              // an integer widens to double
            Assert.Equal(-0.25, point.NiHz);
            Assert.Equal(12.5, point.Dist);
            Assert.Equal(InclinationPlaneState.Disabled, point.CompensatorState);
        }

        [Fact]
        public void ErrorAndOkReplies()
        {
            Response error = Parse("pa: @E3153");
            Assert.True(error.IsError);
            Assert.Equal(3153, error.ErrorCode);
            Assert.Null(error.Result);

            Response ok = Parse("la: !");
            Assert.False(ok.IsError);
            Assert.Equal('!', ok.Result);
        }

        [Fact]
        public void TextValueRunsToTheEndOfTheLine()
        {
            Assert.Equal("My Net:1 2", Parse("get: 105:#My Net:1 2").Result);
        }

        [Fact]
        public void GenericValuesTakeTheTypeTheirIdentifierNeeds()
        {
            Assert.Equal((ushort)5, Parse("get: 60:5").Result);      // LED word
            Assert.Equal(12.0, Parse("get: 8:12").Result);           // operating hours
            Assert.Equal(4711, Parse("get: 12:4711").Result);
        }

        [Fact]
        public void MalformedRepliesAreRejected()
        {
            Assert.Throws<ExceptionCommandInterface>(() => Parse("ma: 21 22:1.0"));     // no ':' after the id
            Assert.Throws<ExceptionCommandInterface>(() => Parse("ma: 21:1.0 $"));      // unknown character
            Assert.Throws<ExceptionCommandInterface>(() => Parse("mp: 99:1.0"));        // id the builder does not know
            Assert.Throws<ExceptionCommandInterface>(() => Parse("la: 5:1"));           // data for a command without builder
            Assert.Throws<ExceptionCommandInterface>(() => Parse("pa: @E"));            // error without code
            Assert.Throws<ExceptionCommandInterface>(() => Parse("12: !"));             // no command word
        }

        [Fact]
        public void ErrorCodeFollowedByGarbageDoesNotHang()
        {
            Task<Response> parse = Task.Run(() => Parse("pa: @E0012x"));
            Assert.True(parse.Wait(5000));
            Assert.Equal(12, parse.Result.ErrorCode);
        }

        [Fact]
        public void EventTextsBecomeSensorEvents()
        {
            var interpreter = new CEventInterpreter(new DummyLogger());

            var stopped = (SensorEventMotorStopped)interpreter.Translate(new Message("EvPos: V @E3152", "e"));
            Assert.Equal(PositioningAxis.Vertical, stopped.Axis);
            Assert.Equal(SensorError.VMotorBlocked, stopped.ErrorCode);

            var key = (SensorEventRemoteControlKeyPressed)interpreter.Translate(new Message("EvKey: 5u", "e"));
            Assert.Equal(5, key.Key.Code);
            Assert.Equal(ERemoteControlKeyAction.Up, key.Action);

            var message = (SensorEventSystemMessage)interpreter.Translate(new Message("EvMsg: cF 2", "e"));
            Assert.Equal(ESystemMessage.Error, message.MessageType);
            Assert.False(message.MessageSet);

            Assert.Equal(6, ((SensorEventBatteryStateChanged)interpreter.Translate(new Message("EvLine: con.", "e"))).Level);
            Assert.Null(interpreter.Translate(new Message("EvFoo: 1", "e")));
        }

        [Fact]
        public void MalformedEventsAreRejected()
        {
            var interpreter = new CEventInterpreter(new DummyLogger());
            Assert.Throws<ExceptionEventInterface>(() => interpreter.Translate(new Message("EvLev: 7", "e")));
            Assert.Throws<ExceptionEventInterface>(() => interpreter.Translate(new Message("EvPos: B !", "e")));
            Assert.Throws<ExceptionEventInterface>(() => interpreter.Translate(new Message("EvKey: 3x", "e")));
        }
    }
}
