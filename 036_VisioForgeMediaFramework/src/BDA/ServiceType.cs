/*
 * Service kinds; Radio and Teletext follow TV implicitly as 2 and 3.
 */
namespace VisioForge.MediaFramework.BDA
{
    public enum ServiceType : int
	{
		TV = 1,
		Radio,
		Teletext,
		HDTV = 17
	}
}
