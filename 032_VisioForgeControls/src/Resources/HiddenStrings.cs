// The capture code's hidden strings: the code reads its messages through these getters and keeps their text
// hidden, so each getter gives a reference to its entry ("#" and the getter's name), as 036's
// FeatureSwitch.StringTable gives "#id"; no text is put in their place.
namespace AkmVLeWZ90mUFU5EBH
{
    internal static partial class NxgUrREAIjIbi6kkmH
    {
        private static string Entry(string name) => "#" + name;

        internal static string BAWxgIw513() => Entry(nameof(BAWxgIw513));

        internal static string CJak0HqeNN() => Entry(nameof(CJak0HqeNN));

        internal static string DWNU9UuF7u() => Entry(nameof(DWNU9UuF7u));

        internal static string FcBFG4ueIO() => Entry(nameof(FcBFG4ueIO));

        internal static string GE6r2rOBEY() => Entry(nameof(GE6r2rOBEY));

        internal static string MhcZ9tleeh() => Entry(nameof(MhcZ9tleeh));

        internal static string NO6RWAkP2w() => Entry(nameof(NO6RWAkP2w));

        internal static string NkH1PrIiNf() => Entry(nameof(NkH1PrIiNf));

        internal static string OlaZhhhvwH() => Entry(nameof(OlaZhhhvwH));

        internal static string RBtk7LcAYS() => Entry(nameof(RBtk7LcAYS));

        internal static string RkYZg5SLMO() => Entry(nameof(RkYZg5SLMO));

        internal static string TTTZaYuavK() => Entry(nameof(TTTZaYuavK));

        internal static string Ui6UFhAEaK() => Entry(nameof(Ui6UFhAEaK));

        internal static string Vh0APOBww9() => Entry(nameof(Vh0APOBww9));

        internal static string W8LA9OX9ks() => Entry(nameof(W8LA9OX9ks));

        internal static string YE3SkexVLP() => Entry(nameof(YE3SkexVLP));

        internal static string aHYUplqTR1() => Entry(nameof(aHYUplqTR1));

        internal static string cF7kTtHBST() => Entry(nameof(cF7kTtHBST));

        internal static string eBgZWNbWJd() => Entry(nameof(eBgZWNbWJd));

        internal static string f7uZ3R89p5() => Entry(nameof(f7uZ3R89p5));

        internal static string fFqfcTVFyj() => Entry(nameof(fFqfcTVFyj));

        internal static string gJ0RiHeCTK() => Entry(nameof(gJ0RiHeCTK));

        internal static string gJpZGCqbTa() => Entry(nameof(gJpZGCqbTa));

        internal static string gRckDAv1SF() => Entry(nameof(gRckDAv1SF));

        internal static string gslU3r0wZv() => Entry(nameof(gslU3r0wZv));

        internal static string iD3ZAHUOVB() => Entry(nameof(iD3ZAHUOVB));

        internal static string iYvAl1TEOm() => Entry(nameof(iYvAl1TEOm));

        internal static string iukMgOmhN2() => Entry(nameof(iukMgOmhN2));

        internal static string j1Fx7y08ux() => Entry(nameof(j1Fx7y08ux));

        internal static string mZwRGmS5ch() => Entry(nameof(mZwRGmS5ch));

        internal static string nB5ZiUih1F() => Entry(nameof(nB5ZiUih1F));

        internal static string oXVkaovyxG() => Entry(nameof(oXVkaovyxG));

        internal static string okOZoy4EQs() => Entry(nameof(okOZoy4EQs));

        internal static string prSMG8r9LI() => Entry(nameof(prSMG8r9LI));

        internal static string q9GkpWVPMy() => Entry(nameof(q9GkpWVPMy));

        internal static string rOLZPMH62T() => Entry(nameof(rOLZPMH62T));

        internal static string rR4UBrbZK8() => Entry(nameof(rR4UBrbZK8));

        internal static string rY0f3ubpwi() => Entry(nameof(rY0f3ubpwi));

        internal static string tssfMaUU3o() => Entry(nameof(tssfMaUU3o));

        internal static string u3hMAoYcZP() => Entry(nameof(u3hMAoYcZP));

        internal static string uj1AcLefTR() => Entry(nameof(uj1AcLefTR));

        internal static string vPcZ4HfjVq() => Entry(nameof(vPcZ4HfjVq));

        internal static string wk6kAkwl6b() => Entry(nameof(wk6kAkwl6b));

        internal static string wkt17G9MlQ() => Entry(nameof(wkt17G9MlQ));

        internal static string wpxk3wmZG9() => Entry(nameof(wpxk3wmZG9));

        internal static string xZiFEPN0Hs() => Entry(nameof(xZiFEPN0Hs));

        internal static string yXDZplx3Ac() => Entry(nameof(yXDZplx3Ac));

        internal static string zUAZxd7lYL() => Entry(nameof(zUAZxd7lYL));
    }
}

namespace Yvhy1V9XS29b4gJpIB
{
    internal static partial class VjWYK5HMXtJ94eJJQv
    {
        private static string Entry(string name) => "#" + name;

        internal static string Can_t_connect_main_video_renderer_to_Inf_Tee => Entry(nameof(Can_t_connect_main_video_renderer_to_Inf_Tee));

        internal static string IP_Camera_URL_is_incorrect => Entry(nameof(IP_Camera_URL_is_incorrect));

        internal static string OnVideoFrameBitmap => Entry(nameof(OnVideoFrameBitmap));

        internal static string Run_was_successful => Entry(nameof(Run_was_successful));

        internal static string Unable_to_run_filter_graph__Error_code => Entry(nameof(Unable_to_run_filter_graph__Error_code));

        internal static string Unable_to_save_SDK_control_settings => Entry(nameof(Unable_to_save_SDK_control_settings));

        internal static string grf_last => Entry(nameof(grf_last));

        internal static string log_last => Entry(nameof(log_last));
    }
}
