/*
 * Plain data holders for DVD state, typed with DirectShowLib DVD attribute structures: disc
 * location, video attributes and total size; audio and subpicture stream entries, each with a
 * validity flag and a language; and title, menu, title count, parental level and position.
 */
namespace VisioForge.MediaFramework.DVD
{
	using DirectShowLib.Dvd;

	internal class DvdAttributes
	{
		public ulong Location { get; set; }

		public DvdVideoAttributes AttrVideo { get; set; }

		public ulong TotalSize { get; set; }
	}

    internal class DvdAudioStreamInfo
	{
		public DvdAudioAttributes AudioAttributes { get; set; }

		public bool IsValid { get; set; }

		public DvdKaraokeAttributes AudioKaraokeAttributes { get; set; }

		public int Language { get; set; }
	}

    internal class DvdStreamInfo
	{
		/// <summary>
		/// DVD title attributes
		/// </summary>
		public DvdTitleAttributes Title;

		/// <summary>
		/// DVD menu attributes
		/// </summary>
		public DvdMenuAttributes Menu;

		/// <summary>
		/// This is a public field rather than a property, like Title, Menu and DvdParentalLevel;
		/// Position is the class's only property.
		/// </summary>
		public int TitlesNum;

		/// <summary>
		/// Parental level.
		/// </summary>
		public DvdParentalLevel DvdParentalLevel;

		/// <summary>
		/// Current playback position.
		/// </summary>
		public ulong Position { get; set; }
	}

	internal class DvdSubpictureStreamInfo
	{
		public DvdSubpictureAttributes SpAttributes { get; set; }

		public bool IsValid { get; set; }

		public int Language { get; set; }
	}
}
