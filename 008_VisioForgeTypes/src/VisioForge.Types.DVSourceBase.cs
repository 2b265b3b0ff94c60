namespace VisioForge.Types
{
    /// <summary>
    /// The values are command codes and are not ordered by speed; the slow and fast levels run 6
    /// down to 1 and then 1 up to 6.
    /// </summary>
    public enum VFDVCommand
    {
        Play = 0,
        Stop = 1,
        Pause = 2,
        Rew = 3,
        FastForward = 4,
        StepFw = 5,
        StepRev = 6,
        FastestFwd = 7,
        SlowestFwd = 8,
        FastestRev = 9,
        SlowestRev = 10,
        Record = 11,
        RecordPause = 12,
        /// <summary>
        /// Slow forward levels run from 6 down to 1 here, then fast levels go up from 1 to 6 in the
        /// next members.
        /// </summary>
        PlaySlowFwd6 = 13,
        PlaySlowFwd5 = 14,
        PlaySlowFwd4 = 15,
        PlaySlowFwd3 = 16,
        PlaySlowFwd2 = 17,
        PlaySlowFwd1 = 18,
        PlayFastFwd1 = 19,
        PlayFastFwd2 = 20,
        PlayFastFwd3 = 21,
        PlayFastFwd4 = 22,
        PlayFastFwd5 = 23,
        PlayFastFwd6 = 24,
        PlaySlowRev6 = 25,
        PlaySlowRev5 = 26,
        PlaySlowRev4 = 27,
        PlaySlowRev3 = 28,
        PlaySlowRev2 = 29,
        PlaySlowRev1 = 30,
        PlayFastRev1 = 31,
        PlayFastRev2 = 32,
        PlayFastRev3 = 33,
        PlayFastRev4 = 34,
        PlayFastRev5 = 35,
        PlayFastRev6 = 36,
        Reverse = 37,
        ReversePause = 38,

        // The capture code's names for members above
        FastRW = Rew,
        StepForward = StepFw,
        StepReverse = StepRev,
        PlayFastestFwd = FastestFwd,
        PlaySlowestFwd = SlowestFwd,
        PlayFastestRev = FastestRev,
        PlaySlowestRev = SlowestRev,
        RecPause = RecordPause,
        RWPlay = Reverse
    }
	
	/// <summary>
	/// DV Source video format.
	/// </summary>
	public enum VFDVVideoFormat
	{
		/// <summary>
		/// PAL
		/// </summary>
		PAL,

		/// <summary>
		/// NTSC
		/// </summary>
		NTSC,
	}
	
	/// <summary>
	/// DV Source video resolution.
	/// </summary>
	public enum VFDVVideoResolution
	{
		/// <summary>
		/// Full: 720x576 (PAL), 720x480 (NTSC)
		/// </summary>
		Full,
		
		/// <summary>
		/// Half: 360x288 (PAL), 360x240 (NTSC)
		/// </summary>
		Half,
		
		/// <summary>
		/// Quarter: 180x144 (PAL), 180x120 (NTSC)
		/// </summary>
		Quarter,
		
		/// <summary>
		/// DC: 120x80 (PAL), 120x60 (NTSC)
		/// </summary>
		DC
	}

    /// <summary>
    /// 0 keeps the disc's own display mode; the other members force a mode.
    /// </summary>
    public enum VFDVDDisplayMode
    {
        Default = 0,
        Mode16X9 = 1,
        Mode4X3Panscan = 2,
        Mode4X3Letterbox = 3
    }

    /// <summary>
    /// Stop is the domain after playback ends, not a command.
    /// </summary>
    public enum VFDVDDomain
    {
        FirstPlay = 0,
        VideoManagerMenu = 1,
        VideoTitleSetMenu = 2,
        Title = 3,
        Stop = 4,
        // The DVD navigator's short names (Video Manager Menu, Video Title Set Menu).
        VMGM = VideoManagerMenu,
        VTSM = VideoTitleSetMenu
    }

    public enum VFDVDMenu
    {
        /// <summary>
        /// Displays a menu specific to the title.
        /// </summary>
        Title = 0,

        /// <summary>
        /// Displays the top-level menu of the DVD.
        /// </summary>
        Root = 1,

        /// <summary>
        /// Displays the subpicture menu of the DVD.
        /// </summary>
        Subpicture = 2,

        /// <summary>
        /// Displays the audio menu of the DVD.
        /// </summary>
        Audio = 3,

        /// <summary>
        /// Displays the angle menu of the DVD.
        /// </summary>
        Angle = 4,

        /// <summary>
        /// Displays the chapter menu of the DVD.
        /// </summary>
        Chapter = 5
    };
}
