using System.Collections.Generic;
using CyleNor.Api.HardwareInterface;
using CyleNor.Api.Communication;
using CyleNor.Api.AsyncSubsystem;

namespace CyleNor.Api.CommandInterface
{
	/// <summary>
	/// the abstract base class from which all concrete command classes are
	/// derivative
	/// </summary>
	internal abstract class CCmd
	{
		#region member variables

		/// <summary>
		/// Commands carry exactly one parameter kind; the constructor used sets it and leaves the
		/// other two null.
		/// </summary>
		private ECommand					_Command;

		private string						_CommandStr;
		/// <summary>
		/// The list is stored by reference, not copied, so caller changes are visible here.
		/// </summary>
		private List<CToken>				_ValueParams;
		private Dictionary<EDataIdentifier, CToken> _DataParams;
		private string						_StringParam;

		#endregion

		public string CommandStr
		{
			get
			{
				return this._CommandStr;
			}
		}

		public ECommand Command
		{
			get
			{
				return _Command;
			}
		}

		public List<CToken> ValueParams
		{
			get
			{
				return _ValueParams;
			}
		}

		public string StringParam
		{
			get
			{
				return _StringParam;
			}
		}

		public Dictionary<EDataIdentifier, CToken> DataParams
		{
			get
			{
				return _DataParams;
			}
		}

		#region constructor(s)

		/// <summary>
		/// class constructor initializing common members
		/// </summary>
		/// <param name="p_CommandStr">the identifying token of the command</param>
		/// <param name="p_Command">"table looking up candidate" of the command</param>
		public CCmd( string p_CommandStr, ECommand p_Command, List<CToken> p_ValueParams )
		{
			this._CommandStr				= p_CommandStr;
			this._Command					= p_Command;

			_ValueParams					= p_ValueParams;
			_DataParams						= null;
			_StringParam					= null;
		}

		/// <summary>
		/// Constructor for data identitfier value paramters
		/// </summary>
		/// <param name="p_CommandStr"></param>
		/// <param name="p_DataParams"></param>
		public CCmd( string p_CommandStr, ECommand p_Command, Dictionary<EDataIdentifier, CToken> p_DataParams )
		{
			this._CommandStr				= p_CommandStr;
			this._Command					= p_Command;

			_ValueParams					= null;
			_DataParams						= p_DataParams;
			_StringParam					= null;
		}

		/// <summary>
		/// Constructor for string parmaters
		/// </summary>
		/// <param name="p_CommandStr"></param>
		/// <param name="p_StringParam"></param>
		public CCmd( string p_CommandStr, ECommand p_Command, string p_StringParam )
		{
			this._CommandStr				= p_CommandStr;
			this._Command					= p_Command;

			_ValueParams					= null;
			_DataParams						= null;
			_StringParam					= p_StringParam;
		}
		#endregion

		/// <summary>
		/// pure virtual execute function performing the actual platform specific work
		/// </summary>
		/// <param name="p_Context">the context the command is executed in</param>
		/// <returns>the execution reply message</returns>
		public abstract Message Execute( StateMachineContext p_Context );
	}
}
