/*
 * Enumerates audio component roles as int codes, with zero meaning undefined.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum AudioType : int
	{
		Undefined = 0,
		CleanEffects = 1,
		HearingImpaired = 2,
		VisualImpairedCommentary = 3
	}
}
