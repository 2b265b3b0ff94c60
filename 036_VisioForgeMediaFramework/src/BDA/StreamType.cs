/*
 * Elementary stream type codes as int; value 5 has no named member.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum StreamType : int
	{
		MPEG1Video = 1,
		MPEG2Video = 2,
		MPEG1Audio = 3,
		MPEG2Audio = 4,
		Private = 6,
		MHEG = 7
	}
}
