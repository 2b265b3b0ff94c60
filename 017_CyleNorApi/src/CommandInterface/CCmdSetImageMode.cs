using System;
using System.Collections.Generic;
using CyleNor.Api.AsyncSubsystem;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;

namespace CyleNor.Api.CommandInterface
{
	/// <summary>
	///  This command is used to enable (R) or disable (S) live image transmission.
	/// </summary>
	internal abstract class CCmdSetImageMode : CCmd
	{
		/// <summary>
		/// Set only by the constructor, which throws unless it is R or S.
		/// </summary>
		private ImageMode					_ImageMode;

		public ImageMode ImageMode
		{
			get
			{
				return _ImageMode;
			}
		}

		#region constructor

		/// <summary>
		/// commmon class constructor
		/// </summary>
		/// <param name="p_CommandStr">identifying token of the command</param>
		/// <param name="p_Command">the command identifier</param>
		/// <param name="p_Params">the command parameters</param>
		public CCmdSetImageMode( string p_CommandStr, ECommand p_Command, List<CToken> p_Params )
			: base( p_CommandStr, p_Command, p_Params )
		{
			// check for correct param length
			if ( p_Params.Count != 1 )
			{
				// A null p_Params fails before this check, in the Count access, with
				// NullReferenceException.
				throw new ExceptionCommandInterface( p_Params.ToString(), 0 );
			}

			// check for correct param type
			CToken token					= p_Params[0];
			if ( token.Kind != ETokenType.ENUM )
			{
				throw new ExceptionCommandInterface( p_Params.ToString(), 0 );
			}

			// check for correct param value
			if ( token.GetStringValue().Equals( "S" ) )
			{
				_ImageMode					= ImageMode.LiveImageDisabled;
				return;
			}
			else if ( token.GetStringValue().Equals( "R" ) )
			{
				_ImageMode					= ImageMode.LiveImageEnabled;
				return;
			}

			// no match with an actual spec
			throw new ExceptionCommandInterface( p_Params.ToString(), 0 );
		}

		#endregion

		public override Message Execute( StateMachineContext p_Context )
		{
			// The reply is always the same fixed message, whatever ImageMode is.
			return new Message( "im: !", string.Empty );
		}
	}
}
