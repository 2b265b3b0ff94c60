/*
 * Parses one protocol line with CLexer into either an outgoing command or a device response.
 * Translate reads the leading command word and looks at the next token: a ':' right after the word
 * marks a response, and anything else marks a command. Commands are built through the injected
 * ICommandFactory from their argument tokens. Responses become a Response, and data responses are
 * filled by an IResultBuilder chosen per command. All methods share the one lexer, which
 * GetCommand and Translate reset before they start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
	internal class CParser
	{
		private CLexer _Lexer;
		private ICommandFactory _CommandFactory;

		public CParser(ICommandFactory p_CommandFactory)
		{
			_CommandFactory = p_CommandFactory;
			_Lexer = new CLexer();
		}

		/// <summary>
		/// Returns the leading command word without building anything; a line that starts with
		/// anything else throws.
		/// </summary>
		public string GetCommand(string p_Input)
		{
			_Lexer.Reset();

			CToken currtok = _Lexer.GetToken(p_Input);

			if (currtok.Kind != ETokenKind.cmd)
				throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
            
			return currtok.GetStringValue();
		}

		/// <summary>
		/// Parser 
		/// </summary>
		/// <param name="p_Input"></param>
		/// <returns></returns>
		public object Translate(string p_Input)
		{
			_Lexer.Reset();

			CToken currtok = _Lexer.GetToken(p_Input);

			if (currtok.Kind != ETokenKind.cmd)
				throw new ExceptionCommandInterface(p_Input, _Lexer.Index);

			if (_Lexer.NextToken.Kind == ETokenKind.sep)		// Response
			{
				_Lexer.GetToken(p_Input); // Skip separator

				_Lexer.GetToken(p_Input); // Go first value token

				// GetCommandValue maps the word to an ECommand, which selects the builder for data
				// responses.
				return Response(p_Input, currtok.GetCommandValue());
			}
			else												// Command
			{
				_Lexer.GetToken(p_Input); // Go first value token

				return Command(p_Input, currtok);
			}
		}

		private object Command(string p_Input, CToken p_CmdToken)
		{
			CCmd cmd;

			CToken t = _Lexer.CurrToken;

			// The first argument token picks the factory overload: none for a bare word, a string
			// for '#', id:value pairs when an integer is followed by ':', and otherwise a list of
			// integers and words.
			switch (t.Kind)
			{
				case ETokenKind.trm:
					cmd = _CommandFactory.Create(p_CmdToken.GetStringValue());
					break;
				case ETokenKind.str:
					string v = t.GetStringValue();
					cmd = _CommandFactory.Create(p_CmdToken.GetStringValue(), v);
					break;
				case ETokenKind.integer:
					{
						if (_Lexer.NextToken.Kind == ETokenKind.sep)
						{
							Dictionary<EDataIdentifier, CToken> ids = GetDataParams(p_Input);
							cmd = _CommandFactory.Create(p_CmdToken.GetStringValue(), ids);		
						}
						else
						{
							List<CToken> valueParams = GetValueParams(p_Input); 
							cmd = _CommandFactory.Create(p_CmdToken.GetStringValue(), valueParams);	
						}
					}
					break;
				case ETokenKind.cmd:
					{
						List<CToken> valueParams = GetValueParams(p_Input); 
                        cmd = _CommandFactory.Create(p_CmdToken.GetStringValue(), valueParams);	
					}
					break;
				default:
					throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
			}

			return cmd;
		}

		private object Response(string p_Input, ECommand p_Command)
		{
			object res = null;

			CToken t = _Lexer.CurrToken;

			switch(t.Kind)
			{
				case ETokenKind.ok:
					// The cast to object selects the result constructor; without it the char would
					// convert to int and be taken as an error code.
					res = new Response(p_Command, (object)t.GetCharValue());
					break;
				case ETokenKind.error:
					res = new Response(p_Command, t.GetErrorValue());
					break;
				case ETokenKind.str:
					res = new Response(p_Command, t.GetStringValue());
					break;
				case ETokenKind.integer:
					// In a data response the first integer is an identifier, so "X:3:1.5 4:2"
					// consolidates 3 with 1.5 and 4 with 2.
					EDataIdentifier id = (EDataIdentifier)t.GetIntValue();
					IResultBuilder builder = CreateResultBuilder(p_Command);
					_Lexer.GetToken(p_Input);
					Data(p_Input, id, builder);
					res = new Response(p_Command, builder.GetResult());
					break;
				default:
					throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
			}

			return res;
		}

		/// <summary>
		/// Each call handles one ':' value pair for p_Id and recurses when another integer
		/// identifier follows, so pairs must continue until the terminator; anything else after a
		/// value throws.
		/// </summary>
		private void Data(string p_Input, EDataIdentifier p_Id, IResultBuilder p_Builder)
		{
			CToken t;
			if (_Lexer.CurrToken.Kind == ETokenKind.sep)
			{
				_Lexer.GetToken(p_Input);
				if (_Lexer.CurrToken.Kind == ETokenKind.integer || _Lexer.CurrToken.Kind == ETokenKind.real || _Lexer.CurrToken.Kind == ETokenKind.str)
				{
					t = _Lexer.CurrToken;
					p_Builder.Consolidate(p_Id, t);
					_Lexer.GetToken(p_Input);
					if (_Lexer.CurrToken.Kind == ETokenKind.integer)
					{
						EDataIdentifier id = (EDataIdentifier)_Lexer.CurrToken.GetIntValue();
						_Lexer.GetToken(p_Input);
						Data(p_Input, id, p_Builder);
					}
					else if (_Lexer.CurrToken.Kind != ETokenKind.trm)
						throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
				}
				else
					throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
			}
			else
				throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
		}

		/// <summary>
		/// Only the commands listed here can carry identifier data; any other command with an
		/// integer after ':' throws.
		/// </summary>
		private IResultBuilder CreateResultBuilder(ECommand p_Command)
		{
			IResultBuilder builder;

			switch (p_Command)
			{
				case ECommand.MeasureIncline:
					builder = new CInclineBuilder(false);
					break;
				case ECommand.MeasureAngle:
					builder = new CDirectionBuilder();
					break;
				case ECommand.MeasurePolar:
					builder = new CSensorPointBuilder();
					break;
				case ECommand.ImageSnap:
					builder = new CImageBuilder();
					break;
				case ECommand.Pin:
				case ECommand.Puk:
				case ECommand.GetFace:
				case ECommand.GetValue:
					builder = new CGenericBuilder();
					break;
				case ECommand.GetMotorStatus:
					builder = new CMotorStatusBuilder();
					break;
				case ECommand.GetTemperature:
					builder = new CSensorTemperaturesBuilder();
					break;
				case ECommand.GetBattery:
					builder = new CBatteryStateBuilder();
					break;
				default:
					throw new ExceptionCommandInterface(Enum.GetName(typeof(ECommand), p_Command), 0);
			}

			return builder;
		}

		private Dictionary<EDataIdentifier, CToken> GetDataParams(string p_Input)
		{
			Dictionary<EDataIdentifier, CToken> IDsWithValue = new Dictionary<EDataIdentifier, CToken>();

			while (_Lexer.CurrToken.Kind != ETokenKind.trm)
			{
				EDataIdentifier id = (EDataIdentifier)_Lexer.CurrToken.GetIntValue();
				_Lexer.GetToken(p_Input);
				if (_Lexer.CurrToken.Kind != ETokenKind.sep)
					throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
				
				_Lexer.GetToken(p_Input);

				switch (_Lexer.CurrToken.Kind)
				{
					case ETokenKind.integer:
					case ETokenKind.real:
					case ETokenKind.str:
						// Dictionary.Add throws ArgumentException if the same identifier appears
						// twice in one command.
						IDsWithValue.Add(id, _Lexer.CurrToken);
						break;
					default:
						throw new ExceptionCommandInterface(p_Input, _Lexer.Index);
				}
				_Lexer.GetToken(p_Input);
			}
			
			return IDsWithValue;
		}

		private List<CToken> GetValueParams(string p_Input)
		{
			List<CToken> valueParams = new List<CToken>();

			// Collects integer and command-word tokens in order. A real or string among them stops
			// the loop and then throws, since only the terminator may follow.
			while (_Lexer.CurrToken.Kind == ETokenKind.integer || _Lexer.CurrToken.Kind == ETokenKind.cmd)
			{
				valueParams.Add(_Lexer.CurrToken);
				_Lexer.GetToken(p_Input);
			}

			if (_Lexer.CurrToken.Kind != ETokenKind.trm)
				throw new ExceptionCommandInterface(p_Input, _Lexer.Index);

			return valueParams;
		}
	}
}
