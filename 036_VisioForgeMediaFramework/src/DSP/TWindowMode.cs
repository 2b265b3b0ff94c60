/*
 * Window function choices numbered from zero in declaration order, so wmRectangular is 0 and
 * wmBlackmanHarris is 6.
 */
namespace VisioForge.MediaFramework.DSP
{
    /// <summary>
    /// Enum of window modes.
    /// </summary>
    public enum TWindowMode
    {
        wmRectangular,
        
        wmHanning,
        
        wmBartlett,
        
        wmHamming,
        
        wmGaussian,
        
        wmBlackman,
        
        wmBlackmanHarris
    }
}
