/*
 * Exposes a MediaPlayerSlave's settings and state as properties, mostly plain get/set pairs over
 * private fields, plus two helpers that read the bitmap of an OSD layer or set its transparency,
 * looking the layer up by id in _osdLayerList. Most setters only store the value for other code to
 * read. The debug setters reapply debug settings at once, the VU meter volume setter forwards to a
 * live meter, and the zoom setters push their value to the main screen renderer unless Status is
 * Paused. The OSD helpers report failure by returning false instead of throwing. Every accessor
 * and both helpers are marked NoInlining, which keeps the JIT from inlining them.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.ComTypes;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        #region OSD (Video Overlay)

        /// <summary>
        /// Returns true with the layer's bitmap, or false with bitmap left null when the lookup by
        /// id or the Bitmap getter throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_GetBitmap(int id, out Bitmap bitmap)
        {
            // An out parameter must be assigned on every path, including the catch path, so it is
            // cleared before anything can throw.
            bitmap = null;

            try
            {
                VFOSDLayer layer = _osdLayerList[id];
                bitmap = layer.Bitmap;

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Looks up the layer by id and applies the transparency byte to it. Returns true once
        /// applied, or false if the lookup or the update throws, so a bad id never surfaces as an
        /// exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool OSD_Layers_SetTransparency(int id, byte value)
        {
            try
            {
                // An unknown id throws here and is turned into a false return by the catch below.
                VFOSDLayer layer = _osdLayerList[id];

                if (value > 255)
                {
                    layer.Transparency = 255;
                }
                else if (value < 0)
                {
                    SetLayerTransparency(layer, 0);
                }
                else
                {
                    SetLayerTransparency(layer, value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        #endregion

		public bool Loop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _loop; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _loop = value; }
		}

        public bool Info_UseLibMediaInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _info_uselibmediainfo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _info_uselibmediainfo = value; }
		}

		public bool Video_Renderer_Aspect_Ratio_Override
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_aspect_ratio_override; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_aspect_ratio_override = value; }
		}

		public int Video_Renderer_Aspect_Ratio_X
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_ratio_x; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_ratio_x = value; }
		}

		public int Video_Renderer_Aspect_Ratio_Y
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_ratio_y; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_ratio_y = value; }
		}

		public string Audio_Output_Device
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio_output_device; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio_output_device = value; }
		}

		public bool Audio_Play
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio = value; }
		}

		public bool Audio_Effects_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio_processing; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio_processing = value; }
		}

		public bool Audio_Sample_Grabber_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio_sample_grabber; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio_sample_grabber = value; }
		}

		public bool Audio_VUMeter_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio_vumeter; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio_vumeter = value; }
		}

		public bool Audio_VUMeter_Pro_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _audio_showvumeterpro; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _audio_showvumeterpro = value; }
		}

		/// <summary>
		/// The live meter's value takes priority. The cached field is returned only while
		/// _vuMeterPro is null, so reads stay consistent with what the meter is actually using.
		/// </summary>
		public int Audio_VUMeter_Pro_Volume
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (_vuMeterPro != null)
				{
					return _vuMeterPro.Volume;
				}

				return _audio_vumetervol;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The value is cached even when no meter exists yet. For example, setting 80 with
				// no meter stores 80, and the getter returns 80 until a meter appears.
				_audio_vumetervol = value;

				if (_vuMeterPro != null)
				{
					_vuMeterPro.Volume = value;
				}
			}
		}

		/// <summary>
		/// Localizable(false) tells the designer not to treat the path as a localizable resource.
		/// </summary>
		[Localizable(false)]
		public string Debug_Dir
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _debug_dir; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// ApplyDebugSettings runs after each change, so it always sees the newest
				// directory together with the current Debug_Mode, whichever of the two is set
				// first.
				_debug_dir = value;
				ApplyDebugSettings();
			}
		}

        public bool Debug_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _debug_mode_enabled; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same pattern as Debug_Dir: store first, then reapply, so both debug properties
				// take effect as soon as they are set.
				_debug_mode_enabled = value;
				ApplyDebugSettings();
			}
		}

		#region Public properties

		/// <summary>
		/// The getter hands out the stored list itself, not a copy, so items a caller adds or
		/// removes change the player's own list.
		/// </summary>
		public List<string> FilenamesOrURL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _files; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _files = value; }
		}
		
		public bool Frame_Save_Resize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saveresize; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saveresize = value; }
		}

		public int Frame_Save_Resize_Height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saveresize_height; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saveresize_height = value; }
		}

		public int Frame_Save_Resize_Width
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _saveresize_width; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _saveresize_width = value; }
		}

		/// <summary>
		/// Plain stored value with no range check, so zero or negative ratios are accepted as
		/// given.
		/// </summary>
		public double Frame_Save_ZoomRatio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _zoomratio; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _zoomratio = value; }
		}

		public Color Video_Renderer_BackgroundColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_backcolor; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_backcolor = value; }
		}

		public bool Video_Renderer_Flip_Horizontal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _flip_horiz; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _flip_horiz = value; }
		}

		public bool Video_Renderer_Flip_Vertical
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _flip_vert; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _flip_vert = value; }
		}

		public bool Video_Renderer_Stretch
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _stretch; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _stretch = value; }
		}

		/// <summary>
		/// Stored as given, in whatever units the rendering code reads; the setter does no range
		/// check or wrap-around.
		/// </summary>
		public int Video_Renderer_RotationAngle
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _rot_angle; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _rot_angle = value; }
		}

		public VFVideoRendererInternal Video_Renderer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_renderer; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_renderer = value; }
		}

		/// <summary>
		/// Changing this property does not touch the renderer; only the zoom and shift setters
		/// below push their values to _mainscreen.
		/// </summary>
		public int Video_Renderer_Zoom_Ratio
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_renderer_zoom_ratio; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// The field is updated first, so the new ratio is kept even if the renderer call
				// below throws. Any exception is swallowed, and the caller gets no sign that the
				// update failed.
				try
				{
					_video_renderer_zoom_ratio = value;

					// While paused, only the field changes. The renderer keeps its previous zoom
					// until a later call pushes the stored value.
					if (Status != VFMediaPlayerStatus.Paused)
					{
						// The new ratio is set on the main screen first. UpdateRenderer then
						// applies it through the player graph, so the two calls must stay in this
						// order.
						SetRendererZoomRatio(_mainscreen, value);
						_mainscreen.UpdateRenderer(_playerGraph);
					}
				}
				catch
				{
				}
			}
		}

		public int Video_Renderer_Zoom_ShiftX
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_renderer_zoom_shiftx; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Unlike the zoom ratio setter, this setter has no try/catch, so an exception from
				// _mainscreen or UpdateRendererZoom reaches the caller after the field has already
				// changed.
				_video_renderer_zoom_shiftx = value;

				if (Status != VFMediaPlayerStatus.Paused)
				{
					// The shift is written straight to _mainscreen, whereas Y goes through
					// SetRendererZoomShiftY. Both are then applied by UpdateRendererZoom.
					_mainscreen.ZoomShiftX = value;
					UpdateRendererZoom(_mainscreen, _playerGraph);
				}
			}
		}

		public int Video_Renderer_Zoom_ShiftY
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_renderer_zoom_shifty; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Same rules as ShiftX: the field always changes, the renderer is updated only
				// when not paused, and exceptions are not caught.
				_video_renderer_zoom_shifty = value;

				if (Status != VFMediaPlayerStatus.Paused)
				{
					SetRendererZoomShiftY(_mainscreen, value);
					UpdateRendererZoom(_mainscreen, _playerGraph);
				}
			}
		}

		/// <summary>
		/// XmlIgnore makes XmlSerializer skip this COM stream when the settings are serialized.
		/// </summary>
		[XmlIgnore]
		public IStream Source_Stream
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _source_stream; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _source_stream = value; }
		}

        public VFMediaPlayerSource Source_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _sourcemode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _sourcemode = value; }
		}

		public string Source_Custom_CLSID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _custom_clsid; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _custom_clsid = value; }
		}

		/// <summary>
		/// Backed by _spos and stored as given, with no check against the stream itself.
		/// </summary>
		public long Source_Stream_Size
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _spos; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _spos = value; }
		}

		/// <summary>
		/// The setter writes _status with no side effects. The zoom setters read it to decide
		/// whether the renderer is touched.
		/// </summary>
		public VFMediaPlayerStatus Status
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _status; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _status = value; }
		}

		public string Video_Renderer_Deinterlace_Mode
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _deinterlace_mode; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _deinterlace_mode = value; }
		}

		public bool Video_Renderer_Deinterlace_UseDefault
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _deinterlace_usedefault; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _deinterlace_usedefault = value; }
		}

		public bool Selection_Active
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _selectionactive; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _selectionactive = value; }
		}

		/// <summary>
		/// Start and Stop are stored independently, with no check that Start precedes Stop or that
		/// Selection_Active is set.
		/// </summary>
		public int Selection_Start
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _selectionstart; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _selectionstart = value; }
		}

		public int Selection_Stop
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _selectionstop; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _selectionstop = value; }
		}

		/// <summary>
		/// These flags are stored as given; the setters never inspect Source_Stream to verify them.
		/// </summary>
		public bool Source_Stream_AudioPresent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _streamaudio; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _streamaudio = value; }
		}

		public bool Source_Stream_VideoPresent
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _streamvideo; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _streamvideo = value; }
		}

		/// <summary>
		/// Backed by _vh264dec and stored as given; the setter does no validation.
		/// </summary>
		public string Custom_Video_Decoder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _vh264dec; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _vh264dec = value; }
		}

		public string Custom_Splitter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _online_splitter; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _online_splitter = value; }
		}

		public string Custom_Audio_Decoder
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _online_adecoder; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _online_adecoder = value; }
		}

		/// <summary>
		/// Any int is accepted, including negatives; the setter does no bounds check against the
		/// source's streams.
		/// </summary>
		public int Video_Stream_Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _vsindex; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _vsindex = value; }
		}

		public bool Video_Effects_Enabled
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_processing; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_processing = value; }
		}

		/// <summary>
		/// Stored independently of Video_Effects_Enabled; setting one never changes the other.
		/// </summary>
		public bool Video_Sample_Grabber_UseForVideoEffects
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _video_sample_grabber_useforvideoeffects; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { _video_sample_grabber_useforvideoeffects = value; }
		}

        /// <summary>
        /// Stored as given; the setter has no side effects.
        /// </summary>
        public bool MotionDetection_Compare_Blue
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _motiondetection_compare_blue; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _motiondetection_compare_blue = value; }
        }

        #endregion
    }
}
