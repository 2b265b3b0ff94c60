/*
 * Running states numbered implicitly from zero, so Undefined is 0 and Running is 4.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum RunningStatus : int
	{
		Undefined,
		NotRunning,
		StartsSoon,
		Pausing,
		Running
	}
}
