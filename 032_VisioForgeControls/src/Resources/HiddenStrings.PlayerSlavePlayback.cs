// The player's hidden strings (the holders of HiddenStrings.cs): each getter gives a reference to its entry ("#" and
// the getter's name), never text.
namespace AkmVLeWZ90mUFU5EBH
{
    internal static partial class NxgUrREAIjIbi6kkmH
    {
        internal static string BuORPbYTrR() => Entry(nameof(BuORPbYTrR));

        internal static string HxoRp0iePK() => Entry(nameof(HxoRp0iePK));

        internal static string LMa1QQocLw() => Entry(nameof(LMa1QQocLw));

        internal static string OkJRBJLMcn() => Entry(nameof(OkJRBJLMcn));

        internal static string W1ORQ48r5Q() => Entry(nameof(W1ORQ48r5Q));

        internal static string WolAnd3SuT() => Entry(nameof(WolAnd3SuT));

        internal static string ciufBIBHcj() => Entry(nameof(ciufBIBHcj));

        internal static string cptfifZvfw() => Entry(nameof(cptfifZvfw));

        internal static string gJ2A7BmZUg() => Entry(nameof(gJ2A7BmZUg));

        internal static string hsVMxfkhBN() => Entry(nameof(hsVMxfkhBN));

        internal static string iDpk6QxYNo() => Entry(nameof(iDpk6QxYNo));

        internal static string impAoKdRH0() => Entry(nameof(impAoKdRH0));

        internal static string jUiUGsPNR4() => Entry(nameof(jUiUGsPNR4));

        internal static string lUsA2X2em3() => Entry(nameof(lUsA2X2em3));

        internal static string oSLMBG95Ml() => Entry(nameof(oSLMBG95Ml));

        internal static string psZrPp5wxR() => Entry(nameof(psZrPp5wxR));

        internal static string uubkheNQZ5() => Entry(nameof(uubkheNQZ5));

        internal static string v9vR02tsOK() => Entry(nameof(v9vR02tsOK));

        internal static string zpvF7qXVO1() => Entry(nameof(zpvF7qXVO1));
    }
}
