/*
 * Updates the settings of a compressor effect that already sits in an audio processing chain, for
 * one audio stream or for all of them at once. The code picks one of four processor fields, or
 * each of them in turn for -1. For each one it checks that the processor exists, that id is below
 * its Filters count, and that the filter at that slot is exactly DSCompressor. It then writes
 * attack, gain, pre-delay, ratio, release and threshold onto that filter. A processor that fails
 * any check is skipped without notice, and exceptions are caught and sent to Logger instead of
 * being thrown.
 */
using System;

using VisioForge.MediaFramework.DSP.DirectSound;

namespace VisioForge.Controls.MediaPlayer
{
  public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
  {
    /// <summary>
    /// id is a position in a processor's Filters list, not a value to search for. A negative id
    /// passes the id &lt; Count test, so the indexer decides what happens next, and any exception
    /// it throws ends up in the catch below.
    /// </summary>
    public void Audio_Effects_DS_Compressor(int streamIndex, int id, float attack, float gain, float preDelay, float ratio, float release, float threshold)
    {
      try
      {
        // Only -1 ("all streams") or an index in [0, totalAudioStreams) gets past here. Any other value
        // returns without logging anything.
        if (streamIndex != -1 && (streamIndex < 0 || streamIndex >= totalAudioStreams))
        {
          return;
        }

        // With -1, every processor whose slot id holds a compressor gets the same six values, and
        // the others are skipped. The method returns after the four checks, so -1 never reaches
        // the switch.
        if (streamIndex == -1)
        {
          // The checks short-circuit from left to right, so a null processor is never asked for
          // Filters. The exact type comparison means a subclass of DSCompressor at this slot is
          // left unchanged.
          if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.audioProcessor0.Filters[id]).Attack = attack;
              ((DSCompressor)this.audioProcessor0.Filters[id]).Gain = gain;
              ((DSCompressor)this.audioProcessor0.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.audioProcessor0.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.audioProcessor0.Filters[id]).Release = release;
              ((DSCompressor)this.audioProcessor0.Filters[id]).Threshold = threshold;
          }

          // This check runs whether or not the first processor matched, so each holder is handled
          // on its own.
          if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.audioProcessor1.Filters[id]).Attack = attack;
              ((DSCompressor)this.audioProcessor1.Filters[id]).Gain = gain;
              ((DSCompressor)this.audioProcessor1.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.audioProcessor1.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.audioProcessor1.Filters[id]).Release = release;
              ((DSCompressor)this.audioProcessor1.Filters[id]).Threshold = threshold;
          }

          // The third holder is handled the same way, so with -1 the order is 0, 1, 2, 3.
          if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.audioProcessor2.Filters[id]).Attack = attack;
              ((DSCompressor)this.audioProcessor2.Filters[id]).Gain = gain;
              ((DSCompressor)this.audioProcessor2.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.audioProcessor2.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.audioProcessor2.Filters[id]).Release = release;
              ((DSCompressor)this.audioProcessor2.Filters[id]).Threshold = threshold;
          }

          // This is the last holder that -1 reaches, and nothing after this block touches a filter
          // for -1.
          if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(DSCompressor))
          {
              ((DSCompressor)this.audioProcessor3.Filters[id]).Attack = attack;
              ((DSCompressor)this.audioProcessor3.Filters[id]).Gain = gain;
              ((DSCompressor)this.audioProcessor3.Filters[id]).PreDelay = preDelay;
              ((DSCompressor)this.audioProcessor3.Filters[id]).Ratio = ratio;
              ((DSCompressor)this.audioProcessor3.Filters[id]).Release = release;
              ((DSCompressor)this.audioProcessor3.Filters[id]).Threshold = threshold;
          }

          return;
        }

        // Only indices 0 to 3 map to a filter holder. If totalAudioStreams is above 4, a higher index
        // passes the guard above and then changes nothing.
        switch (streamIndex)
        {
          case 0:
              // For example, with streamIndex 0 and id 2, three filters with a DSCompressor at
              // Filters[2] get all six values. With only two filters, 2 < 2 fails and nothing
              // changes.
              if (this.audioProcessor0 != null && id < this.audioProcessor0.Filters.Count && this.audioProcessor0.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.audioProcessor0.Filters[id]).Attack = attack;
                    ((DSCompressor)this.audioProcessor0.Filters[id]).Gain = gain;
                    ((DSCompressor)this.audioProcessor0.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.audioProcessor0.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.audioProcessor0.Filters[id]).Release = release;
                    ((DSCompressor)this.audioProcessor0.Filters[id]).Threshold = threshold;
                }
                break;
          case 1:
              if (this.audioProcessor1 != null && id < this.audioProcessor1.Filters.Count && this.audioProcessor1.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.audioProcessor1.Filters[id]).Attack = attack;
                    ((DSCompressor)this.audioProcessor1.Filters[id]).Gain = gain;
                    ((DSCompressor)this.audioProcessor1.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.audioProcessor1.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.audioProcessor1.Filters[id]).Release = release;
                    ((DSCompressor)this.audioProcessor1.Filters[id]).Threshold = threshold;
                }
                break;
          case 2:
              if (this.audioProcessor2 != null && id < this.audioProcessor2.Filters.Count && this.audioProcessor2.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.audioProcessor2.Filters[id]).Attack = attack;
                    ((DSCompressor)this.audioProcessor2.Filters[id]).Gain = gain;
                    ((DSCompressor)this.audioProcessor2.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.audioProcessor2.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.audioProcessor2.Filters[id]).Release = release;
                    ((DSCompressor)this.audioProcessor2.Filters[id]).Threshold = threshold;
                }
                break;
          case 3:
              if (this.audioProcessor3 != null && id < this.audioProcessor3.Filters.Count && this.audioProcessor3.Filters[id].GetType() == typeof(DSCompressor))
                {
                    ((DSCompressor)this.audioProcessor3.Filters[id]).Attack = attack;
                    ((DSCompressor)this.audioProcessor3.Filters[id]).Gain = gain;
                    ((DSCompressor)this.audioProcessor3.Filters[id]).PreDelay = preDelay;
                    ((DSCompressor)this.audioProcessor3.Filters[id]).Ratio = ratio;
                    ((DSCompressor)this.audioProcessor3.Filters[id]).Release = release;
                    ((DSCompressor)this.audioProcessor3.Filters[id]).Threshold = threshold;
                }
                break;
        }
      }
      catch (Exception ex)
      {
        // If a property setter throws partway through, the values set before it keep their new
        // settings. When Logger is null the error is dropped. Because the method returns void, the
        // caller can't tell whether any compressor was updated.
        Logger?.Error(ex.Message, ex);
      }
    }
  }
}
