namespace VisioForge.Types
{
    /// <summary>
    /// Runs on the window's thread when separate capture moved on to another file.
    /// </summary>
    public delegate void SeparateCaptureDelegate(string filename);

    /// <summary>
    /// Runs on the window's thread to repaint the video window.
    /// </summary>
    public delegate void ScreenUpdateDelegate();
}
