// Hidden strings of the editor's Slave pieces from its graph steps on: as in HiddenStrings.cs, each getter gives "#" + its name, never text.
namespace AkmVLeWZ90mUFU5EBH
{
    internal static partial class NxgUrREAIjIbi6kkmH
    {
        internal static string A38AE46EQi() => Entry(nameof(A38AE46EQi));

        internal static string AEykU7fSsx() => Entry(nameof(AEykU7fSsx));

        internal static string CSqR20Yafv() => Entry(nameof(CSqR20Yafv));

        internal static string Cfu1c9xQsv() => Entry(nameof(Cfu1c9xQsv));

        internal static string Et4knkbeDa() => Entry(nameof(Et4knkbeDa));

        internal static string GrhRniNxhA() => Entry(nameof(GrhRniNxhA));

        internal static string HAFMuRSjfi() => Entry(nameof(HAFMuRSjfi));

        internal static string IDXUaWD2ST() => Entry(nameof(IDXUaWD2ST));

        internal static string J8nU0JJDGl() => Entry(nameof(J8nU0JJDGl));

        internal static string LPlAg24jIl() => Entry(nameof(LPlAg24jIl));

        internal static string MLnR3M97Ej() => Entry(nameof(MLnR3M97Ej));

        internal static string MjYrBsCx0M() => Entry(nameof(MjYrBsCx0M));

        internal static string OFMMpTXmOj() => Entry(nameof(OFMMpTXmOj));

        internal static string OfYrM1ydpZ() => Entry(nameof(OfYrM1ydpZ));

        internal static string P2vMaUGwg4() => Entry(nameof(P2vMaUGwg4));

        internal static string RKYM7RB9lK() => Entry(nameof(RKYM7RB9lK));

        internal static string VcArUWkR4S() => Entry(nameof(VcArUWkR4S));

        internal static string a4DxhEo9lZ() => Entry(nameof(a4DxhEo9lZ));

        internal static string aQdkk5norl() => Entry(nameof(aQdkk5norl));

        internal static string aXLkxhjBRj() => Entry(nameof(aXLkxhjBRj));

        internal static string aaiFDTTYWB() => Entry(nameof(aaiFDTTYWB));

        internal static string ahgrDcy9oO() => Entry(nameof(ahgrDcy9oO));

        internal static string aoNkgGTj3E() => Entry(nameof(aoNkgGTj3E));

        internal static string ddorAC6vIS() => Entry(nameof(ddorAC6vIS));

        internal static string f0BrpEk6No() => Entry(nameof(f0BrpEk6No));

        internal static string hCxRkngESi() => Entry(nameof(hCxRkngESi));

        internal static string hwCUPJ86Tm() => Entry(nameof(hwCUPJ86Tm));

        internal static string kfIraXZl8y() => Entry(nameof(kfIraXZl8y));

        internal static string leBR7y8a4L() => Entry(nameof(leBR7y8a4L));

        internal static string nksAa5JlMA() => Entry(nameof(nksAa5JlMA));

        internal static string o2iUkySNC6() => Entry(nameof(o2iUkySNC6));

        internal static string prLrxbap22() => Entry(nameof(prLrxbap22));

        internal static string qKyAiV3Afe() => Entry(nameof(qKyAiV3Afe));

        internal static string qllMWJIjNX() => Entry(nameof(qllMWJIjNX));

        internal static string sVtriytGOH() => Entry(nameof(sVtriytGOH));

        internal static string tW1RoSN1Nv() => Entry(nameof(tW1RoSN1Nv));

        internal static string tihRMyCQo7() => Entry(nameof(tihRMyCQo7));

        internal static string ul5AFGDA5r() => Entry(nameof(ul5AFGDA5r));

        internal static string wjir9QwOY2() => Entry(nameof(wjir9QwOY2));

        internal static string x5IUhIQmbB() => Entry(nameof(x5IUhIQmbB));

        internal static string xJMko2aoU8() => Entry(nameof(xJMko2aoU8));

        internal static string z7Ir7asnTR() => Entry(nameof(z7Ir7asnTR));

        internal static string zfcSF6Oqr8() => Entry(nameof(zfcSF6Oqr8));
    }
}
