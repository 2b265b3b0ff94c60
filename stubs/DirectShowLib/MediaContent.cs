// Stands in for DirectShowLib's IAMMediaContent: the text tags (author, title, copyright...) a source or parser
// filter reports about its media; the player core reads them from the MIDI parser. Each getter gives a tag.
namespace DirectShowLib
{
    public interface IAMMediaContent
    {
        int get_AuthorName(out string pbstrAuthorName);

        int get_Title(out string pbstrTitle);

        int get_Rating(out string pbstrRating);

        int get_Description(out string pbstrDescription);

        int get_Copyright(out string pbstrCopyright);

        int get_BaseURL(out string pbstrBaseURL);

        int get_LogoURL(out string pbstrLogoURL);

        int get_LogoIconURL(out string pbstrLogoURL);

        int get_WatermarkURL(out string pbstrWatermarkURL);

        int get_MoreInfoURL(out string pbstrMoreInfoURL);

        int get_MoreInfoBannerImage(out string pbstrMoreInfoBannerImage);

        int get_MoreInfoBannerURL(out string pbstrMoreInfoBannerURL);

        int get_MoreInfoText(out string pbstrMoreInfoText);
    }
}
