using System;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.DSP.DirectSound;
using Serilog;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		public void Audio_Effects_DS_ParamEQ(int streamIndex, int id, float bandwidth, float center, float gain)
		{
			try
			{
				// Only indexes below VA8HkoulLA reach a chain. Any other value except -1 is
				// ignored without logging.
				if (streamIndex >= 0 && streamIndex < this.VA8HkoulLA)
				{
					switch (streamIndex)
					{
					case 0:
						if (this.KrfMumwNsZ != null)
						{
							// The type must match DSParamEQ exactly, so a subclass is left
							// unchanged. If the index is out of range or the filter is another
							// type, nothing happens.
							if (id < this.KrfMumwNsZ.Filters.Count && this.KrfMumwNsZ.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Center = center;
								((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Gain = gain;
							}
						}
						break;
					case 1:
						if (this.xNKMVVDkft != null)
						{
							if (id < this.xNKMVVDkft.Filters.Count && this.xNKMVVDkft.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.xNKMVVDkft.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.xNKMVVDkft.Filters[id]).Center = center;
								((DSParamEQ)this.xNKMVVDkft.Filters[id]).Gain = gain;
							}
						}
						break;
					case 2:
						if (this.twdMZNxaWV != null)
						{
							if (id < this.twdMZNxaWV.Filters.Count && this.twdMZNxaWV.Filters[id].GetType() == typeof(DSParamEQ))
							{
								((DSParamEQ)this.twdMZNxaWV.Filters[id]).Bandwidth = bandwidth;
								((DSParamEQ)this.twdMZNxaWV.Filters[id]).Center = center;
								((DSParamEQ)this.twdMZNxaWV.Filters[id]).Gain = gain;
							}
						}
						break;
					case 3:
						// These are the same null, range and type checks as the other cases,
						// joined into one condition.
						if (this.hEBMyZCqJR != null && id < this.hEBMyZCqJR.Filters.Count && this.hEBMyZCqJR.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Center = center;
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Gain = gain;
						}
						break;
					}
				}
				else if (streamIndex == -1)
				{
					// -1 applies the same id to all four chains whatever VA8HkoulLA holds, and a
					// null chain is skipped. An exception part way through leaves the earlier
					// chains updated and the later ones unchanged.
					if (this.KrfMumwNsZ != null)
					{
						if (id < this.KrfMumwNsZ.Filters.Count && this.KrfMumwNsZ.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Center = center;
							((DSParamEQ)this.KrfMumwNsZ.Filters[id]).Gain = gain;
						}
					}
					if (this.xNKMVVDkft != null)
					{
						if (id < this.xNKMVVDkft.Filters.Count && this.xNKMVVDkft.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.xNKMVVDkft.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.xNKMVVDkft.Filters[id]).Center = center;
							((DSParamEQ)this.xNKMVVDkft.Filters[id]).Gain = gain;
						}
					}
					if (this.twdMZNxaWV != null)
					{
						if (id < this.twdMZNxaWV.Filters.Count && this.twdMZNxaWV.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.twdMZNxaWV.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.twdMZNxaWV.Filters[id]).Center = center;
							((DSParamEQ)this.twdMZNxaWV.Filters[id]).Gain = gain;
						}
					}
					if (this.hEBMyZCqJR != null)
					{
						if (id < this.hEBMyZCqJR.Filters.Count && this.hEBMyZCqJR.Filters[id].GetType() == typeof(DSParamEQ))
						{
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Bandwidth = bandwidth;
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Center = center;
							((DSParamEQ)this.hEBMyZCqJR.Filters[id]).Gain = gain;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged, not rethrown. With no logger set, the failure is not
				// reported.
				ILogger iLogger = ay3sxBWpDT;
				if (iLogger != null)
				{
					iLogger.Error<Exception>(ex.Message, ex);
				}
			}
		}
	}
}
