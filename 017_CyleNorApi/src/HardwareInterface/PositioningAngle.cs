/*
 * Int-backed choice between corrected and uncorrected angles; default(PositioningAngle) is
 * Corrected.
 */
namespace CyleNor.Api.HardwareInterface
{
    public enum PositioningAngle : int
    {
		Corrected = 0,

        NotCorrected = 1
    }
}
