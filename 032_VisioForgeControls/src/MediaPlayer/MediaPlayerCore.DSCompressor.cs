using System;

using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.MediaPlayer
{
  public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
  {
    /// <summary>
    /// Writes all six compressor parameters to the filter at position id. With streamIndex -1, it
    /// writes them on each of the four holders that has a matching compressor.
    /// </summary>
    public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
    {
      try
      {
        // Only -1 ("all streams") or an index in [0, KqyqiWAe9D) gets past here. Any other value
        // returns without logging anything.
        if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= KqyqiWAe9D))
        {
          return;
        }

        if (streamIndex == -1)
        {
          // The exact type match means a subclass of DSCompressor at position id is skipped, not
          // updated. A null holder, or a filter list with id or fewer entries, is skipped
          // silently. The same three checks guard every block below.
          if (this.OxdqvSxWYK != null && id < this.OxdqvSxWYK.Filters.Count && this.OxdqvSxWYK.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Attack = attack;
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Gain = gain;
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Release = release;
              ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Threshold = threshold;
          }

          // Each holder is checked on its own, so one missing holder does not stop the others from
          // being updated.
          if (this.tsaqOjyQbf != null && id < this.tsaqOjyQbf.Filters.Count && this.tsaqOjyQbf.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Attack = attack;
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Gain = gain;
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Release = release;
              ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Threshold = threshold;
          }

          if (this.KNcqjApA2O != null && id < this.KNcqjApA2O.Filters.Count && this.KNcqjApA2O.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).Attack = attack;
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).Gain = gain;
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).Release = release;
              ((DSCompressor)this.KNcqjApA2O.Filters[id]).Threshold = threshold;
          }

          if (this.kkxqPVpEkt != null && id < this.kkxqPVpEkt.Filters.Count && this.kkxqPVpEkt.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Attack = attack;
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Gain = gain;
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Release = release;
              ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Threshold = threshold;
          }

          // Returning here keeps the switch below from applying the same values a second time.
          return;
        }

        // Only indices 0 to 3 map to a filter holder. If KqyqiWAe9D is above 4, a higher index
        // passes the guard above and then changes nothing.
        switch (streamIndex)
        {
          case 0:
              if (this.OxdqvSxWYK != null && id < this.OxdqvSxWYK.Filters.Count && this.OxdqvSxWYK.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Attack = attack;
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Gain = gain;
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Release = release;
                    ((DSCompressor)this.OxdqvSxWYK.Filters[id]).Threshold = threshold;
                }
                break;
          case 1:
              if (this.tsaqOjyQbf != null && id < this.tsaqOjyQbf.Filters.Count && this.tsaqOjyQbf.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Attack = attack;
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Gain = gain;
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Release = release;
                    ((DSCompressor)this.tsaqOjyQbf.Filters[id]).Threshold = threshold;
                }
                break;
          case 2:
              if (this.KNcqjApA2O != null && id < this.KNcqjApA2O.Filters.Count && this.KNcqjApA2O.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).Attack = attack;
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).Gain = gain;
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).Release = release;
                    ((DSCompressor)this.KNcqjApA2O.Filters[id]).Threshold = threshold;
                }
                break;
          case 3:
              if (this.kkxqPVpEkt != null && id < this.kkxqPVpEkt.Filters.Count && this.kkxqPVpEkt.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Attack = attack;
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Gain = gain;
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Release = release;
                    ((DSCompressor)this.kkxqPVpEkt.Filters[id]).Threshold = threshold;
                }
                break;
        }
      }
      catch (Exception ex)
      {
        // Exceptions are logged and swallowed, so the caller never sees a failure. If Logger is
        // null, nothing is recorded. Setters that already ran stay applied.
        Logger?.Error(ex.Message, ex);
      }
    }
  }
}
