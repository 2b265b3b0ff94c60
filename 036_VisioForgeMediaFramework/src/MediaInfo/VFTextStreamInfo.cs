/*
 * Describes one text stream by codec, name and language; the constructor starts all three as empty
 * strings, not null.
 */
namespace VisioForge.MediaFramework.MediaInfo
{
	using System.ComponentModel;
    using VisioForge.Types;

	public class VFTextStreamInfo
	{
		[Localizable(false)]
		public string Codec { get; set; }

		public string Name { get; set; }

		public string Language { get; set; }

		public VFTextStreamInfo()
		{
			Codec = string.Empty;
			Name = string.Empty;
			Language = string.Empty;
		}
	}
}
