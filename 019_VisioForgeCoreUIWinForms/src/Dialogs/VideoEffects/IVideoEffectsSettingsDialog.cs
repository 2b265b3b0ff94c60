namespace VisioForge.Core.UI.WinForms.Dialogs.VideoEffects
{
    /// <summary>
    /// Interface for video effects settings dialog.
    /// </summary>
    public interface IVideoEffectsSettingsDialog
    {
        /// <summary>
        /// Attach.
        /// </summary>
        /// <param name="effect">Video effect.</param>
        void Attach(VisioForge.Types.VideoEffects.IVFVideoEffect effect);

        /// <summary>
        /// Fill.
        /// </summary>
        /// <param name="effect">Video effect.</param>
        void Fill(Types.VideoEffects.IVFVideoEffect effect);

        /// <summary>
        /// Generate new effect name.
        /// </summary>
        /// <param name="core">Video edit core.</param>
        /// <returns>Effect name.</returns>
        string GenerateNewEffectName(VisioForge.Controls.VideoEdit.IVideoEditCore core);

        /// <summary>
        /// Generate new effect name.
        /// </summary>
        /// <param name="core">Video capture core.</param>
        /// <returns>Effect name.</returns>
        string GenerateNewEffectName(VisioForge.Controls.VideoCapture.IVideoCaptureCore core);

        /// <summary>
        /// Generate new effect name.
        /// </summary>
        /// <param name="core">Media player core.</param>
        /// <returns>Effect name.</returns>
        string GenerateNewEffectName(VisioForge.Controls.MediaPlayer.IMediaPlayerCore core);
    }
}
