/*
 * Applies a channel-order table to a ChannelOrder filter, clears filters, or counts filters on up
 * to four audio-effect processors, chosen by stream index. Index 0 maps to audioEffectsProcessor
 * and 1 to 3 map to processors 2 to 4. In the first two methods, -1 targets every processor.
 * Indexes outside audioEffectsStreamsCount return without doing anything.
 */
using System;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		public void Audio_Effects_ChannelOrderEx(int streamIndex, int id, byte[,] orders)
		{
			try
			{
				// Any index other than -1 must lie in [0, audioEffectsStreamsCount); anything else
				// returns silently.
				if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount))
				{
					return;
				}

				if (streamIndex == -1)
				{
					// Each processor is checked separately, so a null processor or a short filter
					// list skips only that processor. A negative id passes this check, and the
					// indexer then throws into the catch below.
					if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count)
					{
						// The exact type match means a filter of a type derived from ChannelOrder
						// is left unchanged.
						if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor.Filters[id]).SetOrder(orders);
						}
					}

					if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count)
					{
						if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor2.Filters[id]).SetOrder(orders);
						}
					}

					if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count)
					{
						if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor3.Filters[id]).SetOrder(orders);
						}
					}

					if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
					{
						if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor4.Filters[id]).SetOrder(orders);
						}
					}

					return;
				}

				// An index at or above 4 is allowed when audioEffectsStreamsCount exceeds 4, but
				// it matches no case and changes nothing.
				switch (streamIndex)
				{
				case 0:
					if (this.audioEffectsProcessor != null && id < this.audioEffectsProcessor.Filters.Count)
					{
						if (this.audioEffectsProcessor.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 1:
					if (this.audioEffectsProcessor2 != null && id < this.audioEffectsProcessor2.Filters.Count)
					{
						if (this.audioEffectsProcessor2.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor2.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 2:
					if (this.audioEffectsProcessor3 != null && id < this.audioEffectsProcessor3.Filters.Count)
					{
						if (this.audioEffectsProcessor3.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor3.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 3:
					if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count)
					{
						if (this.audioEffectsProcessor4.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.audioEffectsProcessor4.Filters[id]).SetOrder(orders);
						}
					}
					break;
				}
			}
			catch (Exception ex)
			{
				// Failures are only logged when a logger is set; the caller is never told the
				// order was not applied.
				ILogger logger = this.logger;
				if (logger != null)
				{
					logger.Error(ex.Message, ex);
				}
			}
		}

		public void Audio_Effects_Clear(int streamIndex)
		{
			try
			{
				if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.audioEffectsStreamsCount))
				{
					return;
				}

				switch (streamIndex)
				{
				// These calls have no null checks. If a processor is null, the exception lands in
				// the catch, and any processors after it in this sequence are not cleared.
				case -1:
					this.audioEffectsProcessor.Filters.Clear();
					this.audioEffectsProcessor2.Filters.Clear();
					this.audioEffectsProcessor3.Filters.Clear();
					this.audioEffectsProcessor4.Filters.Clear();
					break;
				case 0:
					this.audioEffectsProcessor.Filters.Clear();
					break;
				case 1:
					this.audioEffectsProcessor2.Filters.Clear();
					break;
				case 2:
					this.audioEffectsProcessor3.Filters.Clear();
					break;
				case 3:
					this.audioEffectsProcessor4.Filters.Clear();
					break;
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.logger;
				if (logger != null)
				{
					logger.Error(ex.Message, ex);
				}
			}
		}

		public int Audio_Effects_Count(int streamIndex)
		{
			int result = 0;
			// Unlike the methods above, -1 is rejected here and yields 0, not a total across
			// streams.
			if (streamIndex >= this.audioEffectsStreamsCount || streamIndex < 0)
			{
				return result;
			}

			// There is no try/catch, so a null processor's exception reaches the caller. An
			// in-range index of 4 or more returns 0.
			switch (streamIndex)
			{
			case 0:
				result = this.audioEffectsProcessor.Filters.Count;
				break;
			case 1:
				result = this.audioEffectsProcessor2.Filters.Count;
				break;
			case 2:
				result = this.audioEffectsProcessor3.Filters.Count;
				break;
			case 3:
				result = this.audioEffectsProcessor4.Filters.Count;
				break;
			}

			return result;
		}
	}
}
