namespace Guna.UI.WinForms
{
    // Side of a control on which GraphicsHelper.DrawLineShadow draws its shadow.
    public enum VerHorAlign
    {
        HoriziontalTop,
        HorizontalBottom,
        VerticalLeft,
        VerticalRight
    }

    // Text rendering quality, one value for each System.Drawing.Text.TextRenderingHint.
    public enum DrawingTextRenderingHint
    {
        SystemDefault,
        SingleBitPerPixelGridFit,
        SingleBitPerPixel,
        AntiAliasGridFit,
        AntiAlias,
        ClearTypeGridFit
    }

    // How GunaProgressBar fills its bar: Default blends ProgressMinColor into ProgressMaxColor.
    public enum ColorStyle
    {
        Default
    }
}
