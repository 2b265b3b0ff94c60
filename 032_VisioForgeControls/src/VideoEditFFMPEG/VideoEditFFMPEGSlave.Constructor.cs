using System.Collections.Generic;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Shared.MFP;

namespace VisioForge.Controls.VideoEditFFMPEG
{
    /// <summary>
    /// The slave's set-up, written from its uses: an empty source list, empty effect and logo slots (as
    /// Video_Effects_Clear leaves them), and the unregistered version's mark that Start's trial mode draws on the
    /// frames (the hidden 120x30 picture, SharedResources.TVMatrix, as the other engines draw it).
    /// </summary>
    public partial class VideoEditFFMPEGSlave
    {
        public VideoEditFFMPEGSlave()
        {
            m_sources = new List<VFFFMPEGSource>();
            m_textLogo = new VFTextLogoNet[10];
            m_imageLogo = new VFImageLogoNet[10];
            m_MFPEffects = new List<VFMFPVideoEffect>();
            m_trialLogo = SharedResources.TVMatrix();
        }
    }
}
