using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using VisioForge.Controls;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.MediaFramework.Classes;


namespace VisioForge.Controls.VideoCapture
{
	public sealed partial class VideoCaptureSlave : IDisposable
	{
		/// <summary>
		/// Video Effects: Zoom, static method
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds, 0 - effect will be showed from start time to end of stream).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="zoomX">Horizontal zoom at 1 times.</param>
		/// <param name="zoomY">Vertical zoom at 1 times.</param>
		/// <param name="shiftX">Horizontal zoom scrolling.</param>
		/// <param name="shiftY">Vertical zoom scrolling.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Zoom(int id, int startTime, int stopTime, bool enabled, double zoomX, double zoomY, int shiftX, int shiftY)
		{
			// Any exception is swallowed here, so the caller never learns that the effect was not
			// stored; it is only logged when Debug_Mode is on.
			try
			{
				bool found = false;
				// The effect list is keyed by id alone. A matching id is overwritten whatever its
				// previous type was, so calling Pan with an id first used for Zoom turns that
				// entry into a Pan.
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						// The update path does not call InitVideoEffect, so fields written by an
						// earlier effect type under the same id (for example ValueI1 or ValueD1)
						// keep their old values.
						effect.Type = VFVideoEffectType.Zoom;
						// For an existing Zoom id, the zoom and shift values are replaced together
						// with the timing and enabled flag.
						effect.Zoom.zoomX = zoomX;
						effect.Zoom.zoomY = zoomY;
						effect.Zoom.shiftX = shiftX;
						effect.Zoom.shiftY = shiftY;
						// Only the first entry with this id is updated. Any later duplicates are
						// left as they are.
						break;
					}
				}

				// A new entry is appended only when no existing id matched. The list therefore
				// grows by at most one per call.
				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					// InitVideoEffect runs before the fields are assigned, so unused fields start
					// from its defaults and the values below override them.
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.Zoom;
					effnew.Zoom.zoomX = zoomX;
					effnew.Zoom.zoomY = zoomY;
					effnew.Zoom.shiftX = shiftX;
					effnew.Zoom.shiftY = shiftY;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				// Outside debug mode a failure here leaves no trace.
				if (Debug_Mode)
				{
					_logger.Error("Video effects zoom: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Video Effects: Pan, static method
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="startX">Selected region X position at start time.</param>
		/// <param name="startY">Selected region Y position at start time.</param>
		/// <param name="startWidth">With of selected region at start time.</param>
		/// <param name="startHeight">Height of selected region at start time.</param>
		/// <param name="stopX">Selected region X position at stop time.</param>
		/// <param name="stopY">Selected region Y position at stop time.</param>
		/// <param name="stopWidth">With of selected region at stop time.</param>
		/// <param name="stopHeight">Height of selected region at stop time.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Pan(int id, int startTime, int stopTime, bool enabled, int startX, int startY, int startWidth, int startHeight, int stopX, int stopY, int stopWidth, int stopHeight)
		{
			try
			{
				bool found = false;
				// Pan needs a finite end time to interpolate from the start rectangle to the stop
				// rectangle, so stopTime 0 is refused. Zoom, by contrast, treats 0 as "to the end
				// of the stream".
				if (stopTime == 0)
				{
					// This error is logged even when Debug_Mode is off, unlike errors caught
					// below. Nothing is added or changed.
					_logger.Error("Pan effect: Stop time can't be zero!");
					return;
				}

				// A zero stop time has already been rejected, so any stored Pan entry has a
				// non-zero StopTime.
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.Pan;
						// The start and stop rectangles are stored as given. Their sizes and
						// positions are not checked against each other or the frame.
						effect.Pan.startX = startX;
						effect.Pan.startY = startY;
						effect.Pan.startWidth = startWidth;
						effect.Pan.startHeight = startHeight;
						effect.Pan.stopX = stopX;
						effect.Pan.stopY = stopY;
						effect.Pan.stopWidth = stopWidth;
						effect.Pan.stopHeight = stopHeight;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.Pan;
					effnew.Pan.startX = startX;
					effnew.Pan.startY = startY;
					effnew.Pan.startWidth = startWidth;
					effnew.Pan.startHeight = startHeight;
					effnew.Pan.stopX = stopX;
					effnew.Pan.stopY = stopY;
					effnew.Pan.stopWidth = stopWidth;
					effnew.Pan.stopHeight = stopHeight;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Pan: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Video Effects: Filter Simple Red, static method
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="min">Filter stay only colors in this range [min-max], other part of spectrum will be removed.</param>
		/// <param name="max">Filter stay only colors in this range [min-max], other part of spectrum will be removed.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Filter_Red(int id, int startTime, int stopTime, bool enabled, int min, int max)
		{
			try
			{
				bool found = false;
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.FilterSimpleRed;
						// ValueI1 holds min and ValueI2 holds max. Nothing here enforces min <=
						// max.
						effect.ValueI1 = min;
						effect.ValueI2 = max;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.FilterSimpleRed;
					effnew.ValueI1 = min;
					effnew.ValueI2 = max;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Filter Red: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Video Effects: Filter Simple Green, static method
		/// </summary>
		/// <param name="id">Effect's unique id</param>
		/// <param name="startTime">Effect's start time (in milliseconds)</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds)</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="min">Filter stay only colors in this range [min-max], other part of spectrum will be removed.</param>
		/// <param name="max">Filter stay only colors in this range [min-max], other part of spectrum will be removed.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Filter_Green(int id, int startTime, int stopTime, bool enabled, int min, int max)
		{
			try
			{
				bool found = false;
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.FilterSimpleGreen;
						// This uses the same ValueI1/ValueI2 layout as the red filter. Only Type
						// distinguishes the two.
						effect.ValueI1 = min;
						effect.ValueI2 = max;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.FilterSimpleGreen;
					effnew.ValueI1 = min;
					effnew.ValueI2 = max;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Filter Green: " + ex.Message);
				}
			}
		}



		/// <summary>
		/// Video Effects: Rotate, static method
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="angle">Rotation angle (in degrees)</param>
		/// <param name="stretch90Or270">Do scale to fit window</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Rotate(int id, int startTime, int stopTime, bool enabled, double angle, bool stretch90Or270)
		{
			try
			{
				bool found = false;
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.Rotate;
						// For Rotate, Value3B holds the stretch flag and ValueD1 holds the angle
						// in degrees.
						effect.Value3B = stretch90Or270;
						effect.ValueD1 = angle;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.Rotate;
					effnew.Value3B = stretch90Or270;
					effnew.ValueD1 = angle;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Rotate: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Video Effects: Shake Down, static method
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="factor">Smooth factor, more values - slow effect.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_ShakeDown(int id, int startTime, int stopTime, bool enabled, int factor)
		{
			try
			{
				bool found = false;
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.ShakeDown;
						// ShakeDown keeps its smoothing factor in ValueI1. A larger value gives a
						// slower effect.
						effect.ValueI1 = factor;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.ShakeDown;
					effnew.ValueI1 = factor;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Shake Down: " + ex.Message);
				}
			}
		}

		/// <summary>
		/// Video Effects: Marble, static method.
		/// </summary>
		/// <param name="id">Effect's unique id.</param>
		/// <param name="startTime">Effect's start time (in milliseconds).</param>
		/// <param name="stopTime">Effect's stop time (in milliseconds).</param>
		/// <param name="enabled">Turn on/off effect. It can be useful in future for add effect in disabled state, and enable it during playing process.</param>
		/// <param name="scale">Size of marble.</param>
		/// <param name="turbulence">Maximum value of turbulence.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Video_Effects_Marble(int id, int startTime, int stopTime, bool enabled, double scale, int turbulence)
		{
			try
			{
				bool found = false;
				for (int n = 0, loopTo = videoEffectList.Count - 1; n <= loopTo; n++)
				{
					var effect = videoEffectList[n];
					if (effect.ID == id)
					{
						found = true;
						effect.ID = id;
						effect.StartTime = startTime;
						effect.StopTime = stopTime;
						effect.Enabled = enabled;
						effect.Type = VFVideoEffectType.Marble;
						// Marble stores scale in ValueD1 and turbulence in ValueI2, leaving
						// ValueI1 unused. Keep this slot layout in step with whatever reads Marble
						// effects.
						effect.ValueD1 = scale;
						effect.ValueI2 = turbulence;
						break;
					}
				}

				if (!found)
				{
					var effnew = new VFMFPVideoEffect();
					InitVideoEffect(ref effnew);
					effnew.ID = id;
					effnew.StartTime = startTime;
					effnew.StopTime = stopTime;
					effnew.Enabled = enabled;
					effnew.Type = VFVideoEffectType.Marble;
					effnew.ValueD1 = scale;
					effnew.ValueI2 = turbulence;
					videoEffectList.Add(effnew);
				}
			}
			catch (Exception ex)
			{
				if (Debug_Mode)
				{
					_logger.Error("Video Effects Marble: " + ex.Message);
				}
			}
		}
	}
}
