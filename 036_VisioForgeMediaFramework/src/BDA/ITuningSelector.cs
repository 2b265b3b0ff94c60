/*
 * Exposes a BDA tuning space and tune request, and applies or reads tuning parameters against a
 * filter graph, each reporting success as a bool.
 */
using DirectShowLib;
using DirectShowLib.BDA;
using VisioForge.Types;

namespace VisioForge.MediaFramework.BDA
{
    public interface ITuningSelector
	{
		ITuningSpace TuningSpace { get; }

		ITuneRequest TuneRequest { get; }

		bool TuneSelectSet(ref VFBDATuningParameters parameters, IFilterGraph2 filterGraph);

		bool TuneSelectGet(out VFBDATuningParameters parameters);
	}
}
