using System;
using VisioForge.MediaFramework.DSP;
using Serilog;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
	public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
	{
		/// <summary>
		/// Sets the channel order on the ChannelOrder effect at position id, for one stream (0 to
		/// 3) or for every stream when streamIndex is -1. Errors are logged, not thrown.
		/// </summary>
		public void Audio_Effects_ChannelOrderEx(int streamIndex, int id, byte[,] orders)
		{
			try
			{
				// -1 means all streams. Any other index outside the configured stream count
				// returns without doing anything.
				if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.VA8HkoulLA))
				{
					return;
				}

				if (streamIndex == -1)
				{
					// Each stream is checked for null on its own, so a missing stream does not
					// stop the others.
					if (this.KrfMumwNsZ != null && id < this.KrfMumwNsZ.Filters.Count)
					{
						// The type must match ChannelOrder exactly, so a subclass is skipped. An
						// id that is not a ChannelOrder is ignored.
						if (this.KrfMumwNsZ.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.KrfMumwNsZ.Filters[id]).SetOrder(orders);
						}
					}

					if (this.xNKMVVDkft != null && id < this.xNKMVVDkft.Filters.Count)
					{
						if (this.xNKMVVDkft.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.xNKMVVDkft.Filters[id]).SetOrder(orders);
						}
					}

					if (this.twdMZNxaWV != null && id < this.twdMZNxaWV.Filters.Count)
					{
						if (this.twdMZNxaWV.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.twdMZNxaWV.Filters[id]).SetOrder(orders);
						}
					}

					if (this.hEBMyZCqJR != null && id < this.hEBMyZCqJR.Filters.Count)
					{
						if (this.hEBMyZCqJR.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.hEBMyZCqJR.Filters[id]).SetOrder(orders);
						}
					}

					return;
				}

				switch (streamIndex)
				{
				case 0:
					if (this.KrfMumwNsZ != null && id < this.KrfMumwNsZ.Filters.Count)
					{
						if (this.KrfMumwNsZ.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.KrfMumwNsZ.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 1:
					if (this.xNKMVVDkft != null && id < this.xNKMVVDkft.Filters.Count)
					{
						if (this.xNKMVVDkft.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.xNKMVVDkft.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 2:
					if (this.twdMZNxaWV != null && id < this.twdMZNxaWV.Filters.Count)
					{
						if (this.twdMZNxaWV.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.twdMZNxaWV.Filters[id]).SetOrder(orders);
						}
					}
					break;
				case 3:
					if (this.hEBMyZCqJR != null && id < this.hEBMyZCqJR.Filters.Count)
					{
						if (this.hEBMyZCqJR.Filters[id].GetType() == typeof(ChannelOrder))
						{
							((ChannelOrder)this.hEBMyZCqJR.Filters[id]).SetOrder(orders);
						}
					}
					break;
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.ay3sxBWpDT;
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
				if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= this.VA8HkoulLA))
				{
					return;
				}

				// In the -1 case streams are cleared in order, so an exception on one leaves the
				// later ones uncleared.
				switch (streamIndex)
				{
				case -1:
					this.KrfMumwNsZ.Filters.Clear();
					this.xNKMVVDkft.Filters.Clear();
					this.twdMZNxaWV.Filters.Clear();
					this.hEBMyZCqJR.Filters.Clear();
					break;
				case 0:
					this.KrfMumwNsZ.Filters.Clear();
					break;
				case 1:
					this.xNKMVVDkft.Filters.Clear();
					break;
				case 2:
					this.twdMZNxaWV.Filters.Clear();
					break;
				case 3:
					this.hEBMyZCqJR.Filters.Clear();
					break;
				}
			}
			catch (Exception ex)
			{
				ILogger logger = this.ay3sxBWpDT;
				if (logger != null)
				{
					logger.Error(ex.Message, ex);
				}
			}
		}

		public int Audio_Effects_Count(int streamIndex)
		{
			int result = 0;
			// Returns 0 for an out-of-range index, including -1. Nothing here is caught.
			if (streamIndex >= this.VA8HkoulLA || streamIndex < 0)
			{
				return result;
			}

			switch (streamIndex)
			{
			case 0:
				result = this.KrfMumwNsZ.Filters.Count;
				break;
			case 1:
				result = this.xNKMVVDkft.Filters.Count;
				break;
			case 2:
				result = this.twdMZNxaWV.Filters.Count;
				break;
			case 3:
				result = this.hEBMyZCqJR.Filters.Count;
				break;
			}

			return result;
		}
	}
}
