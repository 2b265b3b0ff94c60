/*
 * Holds the outcome of one parsed response: the command it answers, a result object and an error
 * code, where a nonzero code marks an error.
 */
using CyleNor.Api.HardwareInterface;

namespace CyleNor.Api.CommandInterface
{
    /// <summary>
	/// CS protocol response
	/// </summary>
	public class Response
	{
		#region Definition

		private object _Result;
		/// <summary>
		/// IsError is computed from this field on each read, so setting ErrorCode later changes it.
		/// </summary>
		private int _ErrorCode;
		private readonly ECommand _Command;

		#endregion

		#region Properties

		/// <summary>
		/// IsError
		/// </summary>
		public bool IsError { get { return _ErrorCode != 0; } }

		/// <summary>
		/// Result
		/// </summary>
		public object Result { get { return _Result; } set { _Result = value; } }

		/// <summary>
		/// Error code
		/// </summary>
		public int ErrorCode { get { return _ErrorCode; } set { _ErrorCode = value; } }

        internal ECommand Command { get { return _Command; } }

		#endregion

		#region Constructor

		/// <summary>
		/// Error responses carry no result, and a code of 0 leaves IsError false.
		/// </summary>
		internal Response(ECommand p_Command, int p_ErrorCode) : this(p_Command, null, p_ErrorCode) { }

		internal Response(ECommand p_Command, object p_Result) : this(p_Command, p_Result, 0) { }

		private Response(ECommand p_Command, object p_Result, int p_ErrorCode)
		{
			_Result = p_Result;
			_ErrorCode = p_ErrorCode;
			_Command = p_Command;
		}

		#endregion
	}
}
