/*
 * Retunes one parametric-EQ filter in the capture control's audio effects, picking it by stream
 * index and by its position in a processor's Filters list. A stream index selects one of four
 * processor fields, and -1 applies the change to every processor that exists. Each target is
 * changed only when the processor is not null, the id is below its filter count and the filter at
 * that position is exactly a DSParamEQ. Any exception is logged and swallowed, so the caller gets
 * no result or error back.
 */
using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// The bandwidth, center and gain values go to the filter unchanged, with no range checks
		/// here; each setter runs separately, so an exception from a later setter leaves the
		/// earlier ones applied.
		/// </summary>
		public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
		{
			try
			{
				// Only indexes below audioEffectsStreamsCount reach a chain. Any other value except -1 is
				// ignored without logging.
				if (streamIndex >= 0 && streamIndex < this.audioEffectsStreamsCount)
				{
					// Stream 0 maps to audioEffectsProcessor and streams 1 to 3 map to
					// audioEffectsProcessor2 to audioEffectsProcessor4. If
					// audioEffectsStreamsCount is above 4, indexes from 4 up pass the outer test
					// but match no case, and nothing happens.
					switch (streamIndex)
					{
					case 0:
						if (this.audioEffectsProcessor != null)
						{
							// The count test comes first, and && short-circuits, so the indexer is
							// only reached when id is below Count. GetType() == typeof means a
							// subclass of DSParamEQ does not match. For example, streamIndex 0
							// with id 2 changes Filters[2] only if Count is at least 3 and that
							// filter is a DSParamEQ.
							if (id < this.audioEffectsProcessor.Filters.Count && this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Center = center;
								((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Gain = gain;
							}
						}
						break;
					case 1:
						if (this.audioEffectsProcessor2 != null)
						{
							if (id < this.audioEffectsProcessor2.Filters.Count && this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Center = center;
								((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Gain = gain;
							}
						}
						break;
					case 2:
						if (this.audioEffectsProcessor3 != null)
						{
							if (id < this.audioEffectsProcessor3.Filters.Count && this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Center = center;
								((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Gain = gain;
							}
						}
						break;
					case 3:
						// One combined condition works the same as the nested checks in the other
						// cases, because && stops at the first false test.
						if (this.audioEffectsProcessor4 != null && id < this.audioEffectsProcessor4.Filters.Count && this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Center = center;
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Gain = gain;
						}
						break;
					}
				}
				else if (streamIndex == -1)
				{
					// -1 applies the same id to all four chains whatever audioEffectsStreamsCount holds, and a
					// null chain is skipped. An exception part way through leaves the earlier
					// chains updated and the later ones unchanged.
					if (this.audioEffectsProcessor != null)
					{
						// A single id is used for every chain, so only chains that hold the EQ at
						// the same position are changed; the others are passed over.
						if (id < this.audioEffectsProcessor.Filters.Count && this.audioEffectsProcessor.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Center = center;
							((DSParamEQ)this.audioEffectsProcessor.Filters[id]).Gain = gain;
						}
					}
					if (this.audioEffectsProcessor2 != null)
					{
						if (id < this.audioEffectsProcessor2.Filters.Count && this.audioEffectsProcessor2.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Center = center;
							((DSParamEQ)this.audioEffectsProcessor2.Filters[id]).Gain = gain;
						}
					}
					if (this.audioEffectsProcessor3 != null)
					{
						if (id < this.audioEffectsProcessor3.Filters.Count && this.audioEffectsProcessor3.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Center = center;
							((DSParamEQ)this.audioEffectsProcessor3.Filters[id]).Gain = gain;
						}
					}
					if (this.audioEffectsProcessor4 != null)
					{
						if (id < this.audioEffectsProcessor4.Filters.Count && this.audioEffectsProcessor4.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Center = center;
							((DSParamEQ)this.audioEffectsProcessor4.Filters[id]).Gain = gain;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// The logger is copied to a local so the null test and the call use the same
				// reference. Serilog takes ex.Message as the message template and the exception as
				// its property value.
				ILogger iLogger = logger;
				if (iLogger != null)
				{
					iLogger.Error<Exception>(ex.Message, ex);
				}
			}
		}
	}
}
