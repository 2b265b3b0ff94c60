using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Collections.Concurrent;
using System.Windows.Forms;
using VisioForge.Controls.UI.WinForms;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;
using ALROREN.Shared;

namespace WA
{
	public partial class VideoControl2
		: UserControl
	{
		/// <summary>
		/// Frame size of the opened video; text is centered, right-aligned and bottom-placed
		/// against it.
		/// </summary>
		int videoWidth;
		int videoHeight;

		/// <summary>
		/// Number of lyric lines drawn by the last UpdateText, and the running effect index while
		/// drawing.
		/// </summary>
		int id;
		Font itemFont;
		Font copyFont;
		/// <summary>
		/// Pixel heights taken from Font.Height; each lyric line is placed LyricHeight below the
		/// previous one.
		/// </summary>
		int LyricHeight;
		int CopyHeight;

		public Color LyricColor;
		public Color CopyColor;
		public int LeftMargin;
		public int TopMargin;
		public int RightMargin;

		public VideoControl2()
		{
			InitializeComponent();
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint, true);

			VideoHelper.InitializeMediaPlayer(vfMediaPlayer);

			vfMediaPlayer.OnError += delegate (object sender, ErrorsEventArgs error)
			{
				LogHelper.LogError($"VideoControl: OnError: {error.Message}");
			};
			vfMediaPlayer.OnStart += delegate (object sender, EventArgs args)
			{
				LogHelper.LogInfo("VideoControl: OnStart");
			};
			vfMediaPlayer.OnStop += delegate (object sender, StopEventArgs args)
			{
				LogHelper.LogInfo("VideoControl: OnStop");
			};
		}

		/// <summary>
		/// Write-only; video effects must be enabled for any text overlay to show, and Run also
		/// reads this flag to decide whether to loop.
		/// </summary>
		public bool HasLyrics
		{
			set
			{
				vfMediaPlayer.Video_Effects_Enabled = value;
			}
		}

		public void CloseVideo()
		{
			LogHelper.LogInfo("VideoControl: CloseVideo");
			vfMediaPlayer.Stop();
		}

		public bool OpenVideo(string fileName)
		{
			LogHelper.LogInfo($"VideoControl: opening video file: {fileName}");
			VideoHelper.FileName = fileName;
			// An unplayable file returns false before the player's file list, frame size or text
			// area are changed.
			if (!VideoHelper.FileIsPlayable)
				return false;

			vfMediaPlayer.FilenamesOrURL = new List<string>() { fileName };
			videoWidth = VideoHelper.MediaInfo.Video_Width(0);
			videoHeight = VideoHelper.MediaInfo.Video_Height(0);
			// The control must sit directly in a PresentForm; otherwise this cast throws.
			var presentForm = (PresentForm)Parent;
			presentForm.PresentScreen.TextAreaSize = new Size(videoWidth, videoHeight);
			LogHelper.LogInfo($"VideoControl: video renderer used: {vfMediaPlayer.Video_Renderer.Video_Renderer}");
			return true;
		}

		public void Run()
		{
			// Resuming from Pause keeps existing text effects; starting from Stop clears them, so
			// lines are recreated on the next update, and loops only while text is shown. Any
			// other status does nothing.
			if (vfMediaPlayer.Status == VFMediaPlayerStatus.Pause)
			{
				LogHelper.LogInfo("VideoControl: Play after Pause");
				vfMediaPlayer.Play();
			}
			else if (vfMediaPlayer.Status == VFMediaPlayerStatus.Stop)
			{
				LogHelper.LogInfo("VideoControl: Play");
				vfMediaPlayer.Video_Effects_Clear();
				vfMediaPlayer.Loop = vfMediaPlayer.Video_Effects_Enabled;
				vfMediaPlayer.Play();
			}
		}

		public void Pause()
		{
			LogHelper.LogInfo("VideoControl: Pause");
			vfMediaPlayer.Pause();
		}

		public void Stop()
		{
			LogHelper.LogInfo("VideoControl: Stop");
			vfMediaPlayer.Stop();
		}

		public bool AudioEnabled {set {
			vfMediaPlayer.Audio_PlayAudio = value;
			// Output device 0 gets volume 100 when audio is on and 1 when off.
			vfMediaPlayer.Audio_OutputDevice_Volume_Set(0, value ? 100 : 1);
		}}

		public Font ItemFont {set {
			// A font with the same family, style and size is ignored, so the line height does not
			// change in that case.
			if ((itemFont != null) && value.FontFamily.Equals(itemFont.FontFamily) && (value.Style == itemFont.Style) && (value.Size == itemFont.Size) && (value.Unit == itemFont.Unit))
				return;
			itemFont = value;
			LyricHeight = itemFont.Height;
		}}

		/// <summary>
		/// Same equality test as ItemFont, so an equal font keeps CopyHeight unchanged.
		/// </summary>
		public Font CopyFont {set {
			if ((copyFont != null) && value.FontFamily.Equals(copyFont.FontFamily) && (value.Style == copyFont.Style) && (value.Size == copyFont.Size) && (value.Unit == copyFont.Unit))
				return;
			copyFont = value;
			CopyHeight = copyFont.Height;
		}}

		/// <summary>
		/// Maps PresentSettings.FontStyle to border settings: Shadow draws only an outer dark
		/// border, Emboss and Engrave swap light and dark between inner and outer borders, and
		/// Outline uses dark for both. Both widths are OutlineDepth.
		/// </summary>
		void SetBorderMode(VFVideoEffectTextLogo textLogo)
		{
			VFTextEffectMode TextMode = VFTextEffectMode.None;
			Color BackgroundColor = Color.Wheat; // Color text EM_Engrave and EM_Emboss.
			Color FontColor = Color.Wheat; // Color text for EM_Shadow.

			switch (PresentSettings.FontStyle)
			{
				case PresentFontStyles.None:
					TextMode = VFTextEffectMode.None;
					break;
				case PresentFontStyles.Shadow:
					TextMode = VFTextEffectMode.Outer;
					FontColor = PresentSettings.DarkColor;
					break;
				case PresentFontStyles.Emboss:
					TextMode = VFTextEffectMode.InnerAndOuter;
					BackgroundColor = PresentSettings.LightColor;
					FontColor = PresentSettings.DarkColor;
					break;
				case PresentFontStyles.Engrave:
					TextMode = VFTextEffectMode.InnerAndOuter;
					BackgroundColor = PresentSettings.DarkColor;
					FontColor = PresentSettings.LightColor;
					break;
				case PresentFontStyles.Outline:
					TextMode = VFTextEffectMode.InnerAndOuter;
					BackgroundColor = PresentSettings.DarkColor;
					FontColor = PresentSettings.DarkColor;
					break;
			}
			textLogo.BorderMode = TextMode;
			textLogo.BorderInnerColor = BackgroundColor;
			textLogo.BorderOuterColor = FontColor;
			textLogo.BorderInnerSize = PresentSettings.OutlineDepth;
			textLogo.BorderOuterSize = PresentSettings.OutlineDepth;
		}

		/// <summary>
		/// Bold and italic are only added to the font's own style, never removed; a new Font is
		/// built on every call.
		/// </summary>
		void SetTextFont(VFVideoEffectTextLogo textLogo, Font font, bool bold, bool italic)
		{
			var style = font.Style;
			if (bold)
				style |= FontStyle.Bold;
			if (italic)
				style |= FontStyle.Italic;
			textLogo.Font = new Font(font, style);
		}

		/// <summary>
		/// Finds or creates effect "TextLogo{thisID}". Border mode is set only when the effect is
		/// created, so a later FontStyle change does not reach existing lines until effects are
		/// cleared. Font, position, text, format and color are then applied and pushed with Update.
		/// </summary>
		void DrawOneLine(int thisID, string s, Font font, bool bold, bool italic, Color color, StringFormat format, int xPos, int yPos)
		{
			VFVideoEffectTextLogo x;
			var myName = $"TextLogo{thisID}";

			var effect = vfMediaPlayer.Video_Effects_Get(myName);
			if (effect != null)
			{
				LogHelper.LogVerbose(myName + ": reusing");
				x = effect as VFVideoEffectTextLogo;
			}
			else
			{
				LogHelper.LogVerbose(myName + ": creating");
				x = new VFVideoEffectTextLogo(true, myName, 0, 0)
				{
					Antialiasing = TextRenderingHint.AntiAlias,
					BackgroundColor = Color.Transparent,
					BackgroundTransparent = true,
					DrawQuality = System.Drawing.Drawing2D.InterpolationMode.Default,
					Mode = TextLogoMode.Default,
				};

				SetBorderMode(x);

				vfMediaPlayer.Video_Effects_Add(x);
			}

			// A same-named effect that is not a text logo becomes null through the as cast.
			if (x == null)
			{
				LogHelper.LogError("Unable to configure text logo effect.");
				return;
			}

			SetTextFont(x, font, bold, italic);

			x.Left = xPos;
			x.Top = yPos;
			x.Text = s;
			x.StringFormat = format;
			x.FontColor = color;
			x.Update();
		}

		public void UpdateText(IEnumerable<string> lines)
		{
			// Example: the last call drew 5 lines and this one draws 3, so ids 0 to 2 are
			// rewritten and ids 3 and 4 are blanked below.
			var lastID = id;
			id = 0;
			var xPos = LeftMargin;
			var yPos = TopMargin;
			var format = new StringFormat();

			foreach (var s in lines)
			{
				switch (PresentSettings.TextAlign)
				{
					case WATextAlign.Left:
						format.Alignment = StringAlignment.Near;
						xPos = LeftMargin;
						break;
					case WATextAlign.Center:
						format.Alignment = StringAlignment.Center;
						// With Center alignment the x position is the middle of the frame, not a
						// left edge.
						xPos = videoWidth / 2;
						break;
					case WATextAlign.Right:
						format.Alignment = StringAlignment.Far;
						xPos = videoWidth - RightMargin;
						break;
				}

				// Any line starting with "<" loses its first three characters, so "<i>Hi" draws
				// "Hi" in italic and "<u>Hi" draws "Hi" unstyled.
				var italic = s.StartsWith("<i>", StringComparison.OrdinalIgnoreCase) || itemFont.Italic;
				var bold = s.StartsWith("<b>", StringComparison.OrdinalIgnoreCase) || itemFont.Bold;
				DrawOneLine(id, s.StartsWith("<") ? s.Substring(3) : s, itemFont, bold, italic, LyricColor, format, xPos, yPos);
				yPos += LyricHeight;
				id++;
			}

			// Remove leftover text lines.
			if (lastID <= id)
				return;

			// Leftover effects are emptied rather than removed, so their names stay available for
			// reuse.
			for (var i = id; i < lastID; i++)
			{
				DrawOneLine(i, "", itemFont, false, false, LyricColor, format, xPos, yPos);
				yPos += LyricHeight;
			}
		}

		public void UpdateCopyright(string s)
		{
			var xPos = videoWidth / 2;
			// Example: CopyHeight 20 and videoHeight 720 give yPos 720 - 25 = 695, a quarter line
			// above the bottom.
			var yPos = videoHeight - (int)(CopyHeight * 1.25);
			var format = new StringFormat
			{
				Alignment = StringAlignment.Center,
			};

			DrawOneLine(20, s, copyFont, copyFont.Bold, copyFont.Italic, CopyColor, format, xPos, yPos);
		}

		/// <summary>
		/// Arrow keys count as input keys, so they reach the key events instead of moving focus.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Right:
				case Keys.Left:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		protected override void Dispose(bool disposing)
		{
			// Only the designer components are disposed here; the base call handles child
			// controls.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
