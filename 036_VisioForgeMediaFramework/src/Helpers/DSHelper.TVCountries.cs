/*
 * Builds a fixed table of TV tuner country settings inside a list the caller supplies, one row per
 * country or territory. TVTunerGetTVCountryCodes does nothing when the list is null. Otherwise it
 * empties the list through ClearCountryList and then makes 241 FillAndAdd calls. Each call uses a
 * fresh DSTVCountry and gets a display name, an integer code, a cable string, a broadcast string
 * and a video standard string, plus the same list by reference. Every value is a literal, so the
 * outcome depends only on these rows and on what FillAndAdd does with them. Neither names nor
 * codes are unique across rows.
 */
namespace VisioForge.MediaFramework.Helpers
{
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    using VisioForge.MediaFramework.Classes;

    /// <summary>
    /// The DirectShow helper class.
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>
        /// Fills the list with the TV tuner countries and their codes.
        /// </summary>
        /// <param name="countryCodes">
        /// The items.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTunerGetTVCountryCodes(ref List<DSTVCountry> countryCodes)
        {
            // A null list makes the method return at once, with no exception and no rows, so the
            // caller gets no signal that nothing happened. Pass an existing List<DSTVCountry>,
            // even an empty one, to receive the table. The parameter is by ref, yet this method
            // never reassigns it and only forwards the reference to FillAndAdd below.
            if (countryCodes == null)
            {
                return;
            }

            // Emptying comes before any row is built, so entries the caller already had, or that
            // an earlier call left, are removed instead of staying alongside the new ones. For
            // example, a list holding 5 items drops to a count of 0 here. The null check above
            // must stay ahead of this call, because ClearCountryList does not test for null
            // itself.
            ClearCountryList(countryCodes);

            // Every row has the same shape: a new DSTVCountry, then FillAndAdd with name, integer
            // code, cable string, broadcast string, video standard string and the list by ref.
            // Rows follow their codes read as digit strings rather than as numbers: 1 first, then
            // 2, 20, 212 through 299, 30 and onward, so 27 sits after 269 and 7 after 692. The
            // code 1 rows starting here all share F_USA_CABLE, F_USA_BROAD and NTSC M and differ
            // only in name.
            new DSTVCountry().FillAndAdd("USA", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Anguilla", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Antigua", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bahamas", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Barbados", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bermuda", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("British Virgin Islands", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Canada", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cayman Islands", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Dominica", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Dominican Republic", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Grenada", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Jamaica", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Montserrat", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Nevis", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("St. Kitts", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("St. Vincent and the Grenadines", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Trinidad and Tobago", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Turks and Caicos Islands", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Barbuda, Puerto Rico, Saint Lucia and United States Virgin Islands come after the
            // alphabetical run above, so names within one code are not sorted; only the codes
            // follow the digit-string order.
            new DSTVCountry().FillAndAdd("Barbuda", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Puerto Rico", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Saint Lucia", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("United States Virgin Islands", 1, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Canada appears twice, with code 1 above and code 2 here, and both rows carry
            // identical strings. A lookup by name finds two matches, while a lookup by code 2
            // finds only this one.
            new DSTVCountry().FillAndAdd("Canada", 2, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // From here on, most rows pass F_UNI_CABLE as the cable argument, while the broadcast
            // string and video standard vary row by row. For example, Egypt pairs F_WEU_BROAD with
            // SECAM B, and Morocco on the next row pairs F_FIX_BROAD with SECAM B.
            new DSTVCountry().FillAndAdd("Egypt", 20, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Morocco", 212, "F_UNI_CABLE", "F_FIX_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Algeria", 213, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tunisia", 216, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Libya", 218, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            // SECAM K rows in this range pair it with F_FOT_BROAD, F_FIX_BROAD or F_USA_BROAD
            // (Gambia, Cote D'Ivoire, Mali), so the broadcast string and the standard are chosen
            // per row and neither can be derived from the other.
            new DSTVCountry().FillAndAdd("Gambia", 220, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Senegal Republic", 221, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mauritania", 222, "F_UNI_CABLE", "F_FIX_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mali", 223, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guinea", 224, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cote D'Ivoire", 225, "F_UNI_CABLE", "F_FIX_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Burkina Faso", 226, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Niger", 227, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Togo", 228, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Benin", 229, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mauritius", 230, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Liberia", 231, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Sierra Leone", 232, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ghana", 233, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Nigeria", 234, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Chad", 235, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Central African Republic", 236, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cameroon", 237, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cape Verde Islands", 238, "F_UNI_CABLE", "F_FIX_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Sao Tome and Principe", 239, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Equatorial Guinea", 240, "F_UNI_CABLE", "F_FIX_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Gabon", 241, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Congo", 242, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Congo(DRC)", 243, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Angola", 244, "F_UNI_CABLE", "F_FIX_BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guinea-Bissau", 245, "F_UNI_CABLE", "F_FIX_BROAD", "NTSC M", ref countryCodes);
            // Diego Garcia takes F_USA_CABLE, F_USA_BROAD and NTSC M, the same strings as the code
            // 1 rows, even though its code lies in the 2xx range.
            new DSTVCountry().FillAndAdd("Diego Garcia", 246, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ascension Island", 247, "F_USA_BROAD", "F_FIX_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Seychelle Islands", 248, "F_USA_BROAD", "F_FIX_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Sudan", 249, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Rwanda", 250, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ethiopia", 251, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Somalia", 252, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Djibouti", 253, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Kenya", 254, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tanzania", 255, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Uganda", 256, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Burundi", 257, "F_UNI_CABLE", "F_FIX_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mozambique", 258, "F_UNI_CABLE", "F_FIX_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Zambia", 260, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Madagascar", 261, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Reunion Island", 262, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Zimbabwe", 263, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Namibia", 264, "F_UNI_CABLE", "F_USA_BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Malawi", 265, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Lesotho", 266, "F_UNI_CABLE", "F_USA_BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Botswana", 267, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Swaziland", 268, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            // Mayotte Island and Comoros on the next row both use code 269 but differ in standard,
            // SECAM K against NTSC M, so a code by itself does not settle the video standard.
            new DSTVCountry().FillAndAdd("Mayotte Island", 269, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Comoros", 269, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // South Africa's code 27 sits after 269 and before 290 because rows follow
            // digit-string order. Its F_UK__BROAD literal, with the double underscore, is passed
            // exactly as written and also appears for United Kingdom, Falkland Islands, Hong Kong
            // SAR and Macao SAR.
            new DSTVCountry().FillAndAdd("South Africa", 27, "F_UNI_CABLE", "F_UK__BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("St. Helena", 290, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Eritrea", 291, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Aruba", 297, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Faroe Islands", 298, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Greenland", 299, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Greece", 30, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Netherlands", 31, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // Belgium is one of three rows with F_WEU_CABLE; the other two are Sweden and Germany
            // below. Nearby European rows otherwise pass F_UNI_CABLE, except United Kingdom.
            new DSTVCountry().FillAndAdd("Belgium", 32, "F_WEU_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // France is the only row with F_FRA_BROAD and the only one with SECAM L.
            new DSTVCountry().FillAndAdd("France", 33, "F_UNI_CABLE", "F_FRA_BROAD", "SECAM L", ref countryCodes);
            new DSTVCountry().FillAndAdd("Spain", 34, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Gibraltar", 350, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Portugal", 351, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Luxembourg", 352, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ireland", 353, "F_UNI_CABLE", "F_IRE_BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Iceland", 354, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // F_ITA_BROAD appears on four rows: Albania here, then San Marino, Italy and Vatican
            // City.
            new DSTVCountry().FillAndAdd("Albania", 355, "F_UNI_CABLE", "F_ITA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Malta", 356, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cyprus", 357, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Finland", 358, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bulgaria", 359, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Hungary", 36, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            // Lithuania, Latvia and Estonia pass F_USA_BROAD with PAL B or SECAM D, another case
            // where broadcast string and video standard are independent arguments.
            new DSTVCountry().FillAndAdd("Lithuania", 370, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Latvia", 371, "F_UNI_CABLE", "F_USA_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Estonia", 372, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Moldova", 373, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Armenia", 374, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Belarus", 375, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Andorra", 376, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Monaco is the only row using SECAM G.
            new DSTVCountry().FillAndAdd("Monaco", 377, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM G", ref countryCodes);
            new DSTVCountry().FillAndAdd("San Marino", 378, "F_UNI_CABLE", "F_ITA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ukraine", 380, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Serbia and Montenegro", 381, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Croatia", 385, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Slovenia", 386, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bosnia and Herzegovina", 387, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("F.Y.R.O.M. (Former Yugoslav Republic of Macedonia)", 389, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // Italy and Vatican City share code 39 and identical strings, so the two rows differ
            // only by name. Switzerland and Liechtenstein, sharing code 41 just below, match each
            // other the same way.
            new DSTVCountry().FillAndAdd("Italy", 39, "F_UNI_CABLE", "F_ITA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Vatican City", 39, "F_UNI_CABLE", "F_ITA_BROAD", "PAL B", ref countryCodes);
            // PAL D appears on three rows: Romania here, Czech Republic and China.
            new DSTVCountry().FillAndAdd("Romania", 40, "F_UNI_CABLE", "F_EEU_BROAD", "PAL D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Switzerland", 41, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Liechtenstein", 41, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // Czech Republic is the only row with F_CZE_BROAD.
            new DSTVCountry().FillAndAdd("Czech Republic", 420, "F_UNI_CABLE", "F_CZE_BROAD", "PAL D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Slovak Republic", 421, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Austria", 43, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // United Kingdom is the only row that passes F_UK__CABLE. Both its cable and broadcast
            // literals contain a double underscore and reach FillAndAdd exactly as written, so
            // editing that spelling changes the text it receives.
            new DSTVCountry().FillAndAdd("United Kingdom", 44, "F_UK__CABLE", "F_UK__BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Denmark", 45, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Sweden", 46, "F_WEU_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Norway", 47, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Poland", 48, "F_UNI_CABLE", "F_EEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Germany", 49, "F_WEU_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Falkland Islands (Islas Malvinas)", 500, "F_UNI_CABLE", "F_UK__BROAD", "PAL I", ref countryCodes);
            // Rows with codes 501 to 509 use F_USA_CABLE, F_USA_BROAD and NTSC M, except St.
            // Pierre and Miquelon, which uses F_UNI_CABLE, F_FOT_BROAD and SECAM K.
            new DSTVCountry().FillAndAdd("Belize", 501, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guatemala", 502, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("El Salvador", 503, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Honduras", 504, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Nicaragua", 505, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Costa Rica", 506, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Panama", 507, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("St. Pierre and Miquelon", 508, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Haiti", 509, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Peru", 51, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mexico", 52, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Cuba and Guantanamo Bay share code 53 and identical strings.
            new DSTVCountry().FillAndAdd("Cuba", 53, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guantanamo Bay", 53, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // PAL N appears on four rows, Argentina, Bolivia, Paraguay and Uruguay, each paired
            // with F_USA_CABLE and F_USA_BROAD. Brazil on the next row is the only PAL M entry.
            new DSTVCountry().FillAndAdd("Argentina", 54, "F_USA_CABLE", "F_USA_BROAD", "PAL N", ref countryCodes);
            new DSTVCountry().FillAndAdd("Brazil", 55, "F_USA_CABLE", "F_USA_BROAD", "PAL M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Chile", 56, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Colombia", 57, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bolivarian Republic of Venezuela", 58, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Guadeloupe and French Antilles share code 590 but not their strings: F_FOT_BROAD
            // with SECAM K here, F_USA_BROAD with NTSC M on the next row.
            new DSTVCountry().FillAndAdd("Guadeloupe", 590, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("French Antilles", 590, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bolivia", 591, "F_USA_CABLE", "F_USA_BROAD", "PAL N", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guyana", 592, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Ecuador", 593, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("French Guiana", 594, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Paraguay", 595, "F_USA_CABLE", "F_USA_BROAD", "PAL N", ref countryCodes);
            new DSTVCountry().FillAndAdd("Martinique", 596, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Suriname", 597, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Uruguay", 598, "F_USA_CABLE", "F_USA_BROAD", "PAL N", ref countryCodes);
            new DSTVCountry().FillAndAdd("Netherlands Antilles", 599, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Malaysia", 60, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // Australia and Cocos-Keeling Islands share code 61 but differ in broadcast string and
            // standard. Australia is the only row with F_OZ__BROAD, and New Zealand below is the
            // only one with F_NZ__BROAD.
            new DSTVCountry().FillAndAdd("Australia", 61, "F_UNI_CABLE", "F_OZ__BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cocos-Keeling Islands", 61, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Indonesia", 62, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Philippines", 63, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("New Zealand", 64, "F_UNI_CABLE", "F_NZ__BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Singapore", 65, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Thailand", 66, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // Code 670 is shared by three rows with identical strings (Saipan, Rota and Tinian).
            // Code 672 below is also shared by three rows, of which only Norfolk Island uses PAL
            // B.
            new DSTVCountry().FillAndAdd("Saipan Island", 670, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Rota Island", 670, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tinian Island", 670, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Guam", 671, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Christmas Island", 672, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Australian Antarctic Territory", 672, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Norfolk Island", 672, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Brunei", 673, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Nauru", 674, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Papua New Guinea", 675, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tonga", 676, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Solomon Islands", 677, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Vanuatu", 678, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Fiji Islands", 679, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Palau", 680, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Wallis and Futuna Islands", 681, "F_UNI_CABLE", "F_USA_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cook Islands", 682, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Niue", 683, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Territory of American Samoa", 684, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Samoa", 685, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Kiribati Republic", 686, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("New Caledonia", 687, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tuvalu", 688, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("French Polynesia", 689, "F_UNI_CABLE", "F_FOT_BROAD", "SECAM K", ref countryCodes);
            // Tokelau appears twice, with codes 690 and 691, and the two rows also differ in cable
            // string: F_UNI_CABLE here and F_USA_CABLE next.
            new DSTVCountry().FillAndAdd("Tokelau", 690, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tokelau", 691, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Marshall Islands", 692, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Six rows share code 7 with identical strings (F_UNI_CABLE, F_EEU_BROAD and SECAM D),
            // so the code alone cannot tell Russia from the five rows after it. Digit-string order
            // places 7 after 692 and before 81.
            new DSTVCountry().FillAndAdd("Russia", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Kazakhstan", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Kyrgyzstan", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Tajikistan", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Turkmenistan", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Uzbekistan", 7, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            // Japan is the only row with F_JAP_CABLE and F_JAP_BROAD, and NTSC M_J is the only
            // standard string with a suffix after the letter.
            new DSTVCountry().FillAndAdd("Japan", 81, "F_JAP_CABLE", "F_JAP_BROAD", "NTSC M_J", ref countryCodes);
            new DSTVCountry().FillAndAdd("Korea (South)", 82, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Vietnam", 84, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Korea (North)", 850, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Hong Kong SAR", 852, "F_UNI_CABLE", "F_UK__BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Macao SAR", 853, "F_UNI_CABLE", "F_UK__BROAD", "PAL I", ref countryCodes);
            new DSTVCountry().FillAndAdd("Cambodia", 855, "F_USA_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Laos", 856, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            // China is the only row with F_CHN_CABLE and F_CHN_BROAD.
            new DSTVCountry().FillAndAdd("China", 86, "F_CHN_CABLE", "F_CHN_BROAD", "PAL D", ref countryCodes);
            // The four rows with codes 871 to 874 carry the same strings and differ only in name
            // and code.
            new DSTVCountry().FillAndAdd("INMARSAT (Atlantic-East)", 871, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("INMARSAT (Pacific)", 872, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("INMARSAT (Indian)", 873, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("INMARSAT (Atlantic-West)", 874, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bangladesh", 880, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Taiwan", 886, "F_USA_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            // Turkey pairs F_USA_BROAD with PAL B, unlike the following rows from India to Sri
            // Lanka, which use F_WEU_BROAD.
            new DSTVCountry().FillAndAdd("Turkey", 90, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("India", 91, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Pakistan", 92, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Afghanistan", 93, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Sri Lanka", 94, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Myanmar", 95, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Maldives", 960, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            // In the 96x and 97x range most rows use F_WEU_BROAD, with the standard switching
            // between SECAM B and PAL B row by row. Bhutan, Mongolia and Nepal further down use
            // other broadcast strings.
            new DSTVCountry().FillAndAdd("Lebanon", 961, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Jordan", 962, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Syria", 963, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Iraq", 964, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Kuwait", 965, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Saudi Arabia", 966, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Yemen", 967, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Oman", 968, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("United Arab Emirates", 971, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Israel", 972, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bahrain", 973, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Qatar", 974, "F_UNI_CABLE", "F_WEU_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Bhutan", 975, "F_UNI_CABLE", "F_USA_BROAD", "NTSC M", ref countryCodes);
            new DSTVCountry().FillAndAdd("Mongolia", 976, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            new DSTVCountry().FillAndAdd("Nepal", 977, "F_UNI_CABLE", "F_USA_BROAD", "PAL B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Iran", 98, "F_UNI_CABLE", "F_WEU_BROAD", "SECAM B", ref countryCodes);
            new DSTVCountry().FillAndAdd("Azerbaijan", 994, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
            // Georgia is the last row. After it the method ends, and nothing here sorts,
            // deduplicates or checks what the 241 FillAndAdd calls left in the list.
            new DSTVCountry().FillAndAdd("Georgia", 995, "F_UNI_CABLE", "F_EEU_BROAD", "SECAM D", ref countryCodes);
        }
    
        /// <summary>
        /// Empties the given list with List&lt;T&gt;.Clear, which sets Count to zero and leaves
        /// Capacity unchanged. There is no null check here, so a null argument throws
        /// NullReferenceException; TVTunerGetTVCountryCodes reaches this method only after its own
        /// null test. Because it is public, it can also be called on its own to reset a list.
        /// </summary>
        public static void ClearCountryList(System.Collections.Generic.List<VisioForge.MediaFramework.Classes.DSTVCountry> countryCodes)
        {
            countryCodes.Clear();
        }
}
}
