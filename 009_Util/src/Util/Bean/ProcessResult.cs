/*
 * Holds the result of a process run: its captured standard output, its standard error and its exit
 * code, each stored in a plain property.
 */
namespace Util.Bean
{
	public class ProcessResult
	{
		/// <summary>
		/// The two output strings start empty rather than null, and ExitCode is 0 until it is set.
		/// </summary>
		private string _StandardOutputString=string.Empty;
		private string _StandardErrorString=string.Empty;
		private int _ExitCode;
		public ProcessResult()
		{
		}

		public string StandardOutputString
		{
			get{ return _StandardOutputString;}
			set{_StandardOutputString=value;}
		}

		public string StandardErrorString
		{
			get{ return _StandardErrorString;}
			set{_StandardErrorString=value;}
		}

		public int ExitCode
		{
			get{return _ExitCode;}
			set{_ExitCode=value;}
		}
	}
}
