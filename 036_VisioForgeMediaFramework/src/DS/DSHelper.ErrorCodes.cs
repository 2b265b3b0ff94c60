/*
 * Turns an int result code in the HRESULT layout into a message string, as one part of the static
 * DSHelper class. GetErrorCodeAsString compares the code with a fixed set of constants and passes
 * a per-code integer key to FeatureSwitch.StringTable.GetString, returning whatever that call
 * yields. No message text lives in this file and no state is kept, so calls share nothing and need
 * no particular order. Every code without its own case gets one shared fallback key.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;

namespace VisioForge.MediaFramework.DS
{
    /// <summary>
    /// DirectShow Helper class.
    /// </summary>
    // [Localizable(false)] is on the DSHelper.cs part
    public static partial class DSHelper
    {
        /// <summary>
        /// NoInlining stops the JIT from copying this large switch into each caller, so the method
        /// stays its own call and its own stack frame. There is no precondition on hr: any int is
        /// accepted, and each value reaches exactly one GetString call, either through a matching
        /// case or through the fallback after the switch.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetErrorCodeAsString(int hr)
        {
            // Case labels are distinct constants, and a duplicate label would not compile, so the
            // order in which cases are listed has no effect on which one runs. Each case returns
            // at once, so control never passes from one case into the next. The keys given to
            // GetString are opaque here; this switch is the only link between a code and its key.
            switch (hr)
            {
                // Non-negative codes such as 0 and 1 have the sign bit clear, which under the
                // HRESULT convention marks success. They still map to their own keys, so a success
                // result also yields a message.
                case 0: return FeatureSwitch.StringTable.GetString(15600);
                case 1: return FeatureSwitch.StringTable.GetString(15612);
                case 0x40103: return FeatureSwitch.StringTable.GetString(15630);
                case 0x9DD4: return FeatureSwitch.StringTable.GetString(22380);
                // Hex literals of 0x80000000 and above do not fit in int and are typed uint, so
                // unchecked((int)...) reinterprets the same 32 bits as a negative int that can
                // match hr. Worked example: 0x80040200 is 2147746304 as a uint; subtracting
                // 4294967296 gives -2147220992, which is the int a caller must pass to reach key
                // 16518. Without unchecked, this constant conversion would be rejected at compile
                // time.
                case unchecked((int)0x800403F2): return FeatureSwitch.StringTable.GetString(22350);
                // 0x80040400 to 0x80040404 form a separate run of five consecutive values, each
                // with its own key. 0x80040405 and the values after it have no case and take the
                // fallback.
                case unchecked((int)0x80040400): return FeatureSwitch.StringTable.GetString(22420);
                case unchecked((int)0x80040401): return FeatureSwitch.StringTable.GetString(22446);
                case unchecked((int)0x80040402): return FeatureSwitch.StringTable.GetString(22500);
                case unchecked((int)0x80040403): return FeatureSwitch.StringTable.GetString(22544);
                case unchecked((int)0x80040404): return FeatureSwitch.StringTable.GetString(22578);
                // The sign bit is part of the match, so a positive code and a negative code with
                // the same low bits are separate cases. Only 0x4022D also appears in negative
                // form, as 0x8004022D; none of the other positive 0x402xx values listed has a
                // negative counterpart. For example, passing 0x80040237 instead of 0x40237 reaches
                // the fallback key rather than key 15716.
                case 0x4022D: return FeatureSwitch.StringTable.GetString(15672);
                case 0x40237: return FeatureSwitch.StringTable.GetString(15716);
                case 0x40242: return FeatureSwitch.StringTable.GetString(15768);
                case 0x40245: return FeatureSwitch.StringTable.GetString(15812);
                case 0x40246: return FeatureSwitch.StringTable.GetString(15862);
                case 0x40250: return FeatureSwitch.StringTable.GetString(15918);
                case 0x40254: return FeatureSwitch.StringTable.GetString(15972);
                case 0x40257: return FeatureSwitch.StringTable.GetString(16024);
                case 0x40258: return FeatureSwitch.StringTable.GetString(16076);
                case 0x4025A: return FeatureSwitch.StringTable.GetString(16128);
                case 0x40260: return FeatureSwitch.StringTable.GetString(16152);
                case 0x40263: return FeatureSwitch.StringTable.GetString(16186);
                case 0x40267: return FeatureSwitch.StringTable.GetString(16218);
                case 0x40268: return FeatureSwitch.StringTable.GetString(16254);
                case 0x4027E: return FeatureSwitch.StringTable.GetString(16286);
                case 0x40280: return FeatureSwitch.StringTable.GetString(16326);
                case 0x4028C: return FeatureSwitch.StringTable.GetString(16386);
                case 0x4028D: return FeatureSwitch.StringTable.GetString(16470);
                // From here the failure codes rise through the 0x800402xx range, with gaps where a
                // value has no case. Examples of gaps are 0x80040237, 0x8004023A, 0x8004023C to
                // 0x8004023F and 0x80040242; each of these returns the fallback message, not the
                // message of a neighbouring code.
                case unchecked((int)0x80040200): return FeatureSwitch.StringTable.GetString(16518);
                // 0x40270 is a positive value, 262768, sitting among the negative failure codes.
                // Its place in the list does not matter, because only an exact match of all 32
                // bits reaches this case. A caller passing the negative 0x80040270 gets the
                // fallback, because 0x80040269 is followed directly by 0x80040271.
                case 0x40270: return FeatureSwitch.StringTable.GetString(20226);
                case unchecked((int)0x80040201): return FeatureSwitch.StringTable.GetString(16570);
                case unchecked((int)0x80040202): return FeatureSwitch.StringTable.GetString(16614);
                case unchecked((int)0x80040203): return FeatureSwitch.StringTable.GetString(16650);
                case unchecked((int)0x80040204): return FeatureSwitch.StringTable.GetString(16698);
                case unchecked((int)0x80040205): return FeatureSwitch.StringTable.GetString(16748);
                case unchecked((int)0x80040206): return FeatureSwitch.StringTable.GetString(16790);
                case unchecked((int)0x80040207): return FeatureSwitch.StringTable.GetString(16822);
                case unchecked((int)0x80040208): return FeatureSwitch.StringTable.GetString(16876);
                case unchecked((int)0x80040209): return FeatureSwitch.StringTable.GetString(16926);
                case unchecked((int)0x8004020A): return FeatureSwitch.StringTable.GetString(16968);
                case unchecked((int)0x8004020B): return FeatureSwitch.StringTable.GetString(17008);
                case unchecked((int)0x8004020C): return FeatureSwitch.StringTable.GetString(17050);
                case unchecked((int)0x8004020D): return FeatureSwitch.StringTable.GetString(17092);
                case unchecked((int)0x8004020E): return FeatureSwitch.StringTable.GetString(17138);
                case unchecked((int)0x8004020F): return FeatureSwitch.StringTable.GetString(17170);
                case unchecked((int)0x80040210): return FeatureSwitch.StringTable.GetString(17220);
                case unchecked((int)0x80040211): return FeatureSwitch.StringTable.GetString(17274);
                case unchecked((int)0x80040212): return FeatureSwitch.StringTable.GetString(17316);
                case unchecked((int)0x80040213): return FeatureSwitch.StringTable.GetString(17352);
                case unchecked((int)0x80040214): return FeatureSwitch.StringTable.GetString(17384);
                case unchecked((int)0x80040215): return FeatureSwitch.StringTable.GetString(17414);
                case unchecked((int)0x80040216): return FeatureSwitch.StringTable.GetString(17454);
                case unchecked((int)0x80040217): return FeatureSwitch.StringTable.GetString(17488);
                case unchecked((int)0x80040218): return FeatureSwitch.StringTable.GetString(17532);
                case unchecked((int)0x80040219): return FeatureSwitch.StringTable.GetString(17574);
                case unchecked((int)0x8004021A): return FeatureSwitch.StringTable.GetString(17620);
                case unchecked((int)0x8004021B): return FeatureSwitch.StringTable.GetString(17668);
                case unchecked((int)0x8004021C): return FeatureSwitch.StringTable.GetString(17728);
                case unchecked((int)0x8004021D): return FeatureSwitch.StringTable.GetString(17786);
                case unchecked((int)0x8004021E): return FeatureSwitch.StringTable.GetString(17824);
                case unchecked((int)0x8004021F): return FeatureSwitch.StringTable.GetString(17866);
                case unchecked((int)0x80040220): return FeatureSwitch.StringTable.GetString(17918);
                case unchecked((int)0x80040221): return FeatureSwitch.StringTable.GetString(17974);
                case unchecked((int)0x80040222): return FeatureSwitch.StringTable.GetString(18026);
                case unchecked((int)0x80040223): return FeatureSwitch.StringTable.GetString(18072);
                case unchecked((int)0x80040224): return FeatureSwitch.StringTable.GetString(18114);
                case unchecked((int)0x80040225): return FeatureSwitch.StringTable.GetString(18152);
                case unchecked((int)0x80040226): return FeatureSwitch.StringTable.GetString(18188);
                case unchecked((int)0x80040227): return FeatureSwitch.StringTable.GetString(18226);
                case unchecked((int)0x80040228): return FeatureSwitch.StringTable.GetString(18264);
                case unchecked((int)0x80040229): return FeatureSwitch.StringTable.GetString(18320);
                case unchecked((int)0x8004022A): return FeatureSwitch.StringTable.GetString(18360);
                case unchecked((int)0x8004022B): return FeatureSwitch.StringTable.GetString(18410);
                case unchecked((int)0x8004022C): return FeatureSwitch.StringTable.GetString(18456);
                case unchecked((int)0x8004022D): return FeatureSwitch.StringTable.GetString(18510);
                case unchecked((int)0x8004022E): return FeatureSwitch.StringTable.GetString(18554);
                case unchecked((int)0x8004022F): return FeatureSwitch.StringTable.GetString(18584);
                case unchecked((int)0x80040230): return FeatureSwitch.StringTable.GetString(18638);
                case unchecked((int)0x80040231): return FeatureSwitch.StringTable.GetString(18688);
                case unchecked((int)0x80040232): return FeatureSwitch.StringTable.GetString(18732);
                case unchecked((int)0x80040233): return FeatureSwitch.StringTable.GetString(18786);
                case unchecked((int)0x80040234): return FeatureSwitch.StringTable.GetString(18840);
                case unchecked((int)0x80040235): return FeatureSwitch.StringTable.GetString(18890);
                case unchecked((int)0x80040236): return FeatureSwitch.StringTable.GetString(18942);
                case unchecked((int)0x80040238): return FeatureSwitch.StringTable.GetString(18994);
                case unchecked((int)0x80040239): return FeatureSwitch.StringTable.GetString(19046);
                case unchecked((int)0x8004023B): return FeatureSwitch.StringTable.GetString(19088);
                case unchecked((int)0x80040240): return FeatureSwitch.StringTable.GetString(19130);
                case unchecked((int)0x80040241): return FeatureSwitch.StringTable.GetString(19180);
                case unchecked((int)0x80040243): return FeatureSwitch.StringTable.GetString(19246);
                case unchecked((int)0x80040244): return FeatureSwitch.StringTable.GetString(19290);
                case unchecked((int)0x80040247): return FeatureSwitch.StringTable.GetString(19346);
                case unchecked((int)0x80040248): return FeatureSwitch.StringTable.GetString(19388);
                case unchecked((int)0x80040249): return FeatureSwitch.StringTable.GetString(19440);
                case unchecked((int)0x80040251): return FeatureSwitch.StringTable.GetString(19494);
                case unchecked((int)0x80040252): return FeatureSwitch.StringTable.GetString(19546);
                case unchecked((int)0x80040253): return FeatureSwitch.StringTable.GetString(19598);
                case unchecked((int)0x80040256): return FeatureSwitch.StringTable.GetString(19640);
                case unchecked((int)0x80040259): return FeatureSwitch.StringTable.GetString(19690);
                case unchecked((int)0x8004025B): return FeatureSwitch.StringTable.GetString(19714);
                case unchecked((int)0x8004025C): return FeatureSwitch.StringTable.GetString(19774);
                case unchecked((int)0x8004025D): return FeatureSwitch.StringTable.GetString(19824);
                case unchecked((int)0x8004025E): return FeatureSwitch.StringTable.GetString(19874);
                case unchecked((int)0x8004025F): return FeatureSwitch.StringTable.GetString(19930);
                case unchecked((int)0x80040261): return FeatureSwitch.StringTable.GetString(19970);
                case unchecked((int)0x80040262): return FeatureSwitch.StringTable.GetString(20014);
                case unchecked((int)0x80040264): return FeatureSwitch.StringTable.GetString(20048);
                case unchecked((int)0x80040265): return FeatureSwitch.StringTable.GetString(20096);
                case unchecked((int)0x80040266): return FeatureSwitch.StringTable.GetString(20148);
                case unchecked((int)0x80040269): return FeatureSwitch.StringTable.GetString(20188);
                case unchecked((int)0x80040271): return FeatureSwitch.StringTable.GetString(20266);
                case unchecked((int)0x80040272): return FeatureSwitch.StringTable.GetString(20320);
                case unchecked((int)0x80040273): return FeatureSwitch.StringTable.GetString(20378);
                case unchecked((int)0x80040274): return FeatureSwitch.StringTable.GetString(20440);
                case unchecked((int)0x80040275): return FeatureSwitch.StringTable.GetString(20484);
                case unchecked((int)0x80040276): return FeatureSwitch.StringTable.GetString(20538);
                case unchecked((int)0x80040277): return FeatureSwitch.StringTable.GetString(20600);
                case unchecked((int)0x80040278): return FeatureSwitch.StringTable.GetString(20650);
                case unchecked((int)0x80040279): return FeatureSwitch.StringTable.GetString(20692);
                case unchecked((int)0x8004027A): return FeatureSwitch.StringTable.GetString(20742);
                case unchecked((int)0x8004027B): return FeatureSwitch.StringTable.GetString(20786);
                case unchecked((int)0x8004027C): return FeatureSwitch.StringTable.GetString(20834);
                case unchecked((int)0x8004027D): return FeatureSwitch.StringTable.GetString(20902);
                case unchecked((int)0x8004027F): return FeatureSwitch.StringTable.GetString(20948);
                case unchecked((int)0x80040281): return FeatureSwitch.StringTable.GetString(20988);
                case unchecked((int)0x80040282): return FeatureSwitch.StringTable.GetString(21034);
                case unchecked((int)0x80040283): return FeatureSwitch.StringTable.GetString(21096);
                case unchecked((int)0x80040284): return FeatureSwitch.StringTable.GetString(21146);
                case unchecked((int)0x80040285): return FeatureSwitch.StringTable.GetString(21208);
                case unchecked((int)0x80040286): return FeatureSwitch.StringTable.GetString(21258);
                case unchecked((int)0x80040287): return FeatureSwitch.StringTable.GetString(21314);
                case unchecked((int)0x80040288): return FeatureSwitch.StringTable.GetString(21376);
                case unchecked((int)0x80040289): return FeatureSwitch.StringTable.GetString(21426);
                case unchecked((int)0x8004028A): return FeatureSwitch.StringTable.GetString(21472);
                case unchecked((int)0x8004028B): return FeatureSwitch.StringTable.GetString(21532);
                case unchecked((int)0x8004028E): return FeatureSwitch.StringTable.GetString(21594);
                case unchecked((int)0x8004028F): return FeatureSwitch.StringTable.GetString(21654);
                case unchecked((int)0x80040290): return FeatureSwitch.StringTable.GetString(21708);
                case unchecked((int)0x80040291): return FeatureSwitch.StringTable.GetString(21758);
                case unchecked((int)0x80040292): return FeatureSwitch.StringTable.GetString(21806);
                case unchecked((int)0x80040293): return FeatureSwitch.StringTable.GetString(21872);
                case unchecked((int)0x80040294): return FeatureSwitch.StringTable.GetString(21956);
                case unchecked((int)0x80040295): return FeatureSwitch.StringTable.GetString(22010);
                case unchecked((int)0x80040296): return FeatureSwitch.StringTable.GetString(22068);
                case unchecked((int)0x80040297): return FeatureSwitch.StringTable.GetString(22126);
                case unchecked((int)0x80040298): return FeatureSwitch.StringTable.GetString(22178);
                case unchecked((int)0x80040299): return FeatureSwitch.StringTable.GetString(22236);
                // 0x8004029A is the highest value in the 0x800402xx run. Larger values have no
                // case, apart from 0x800403F2 and the 0x80040400 to 0x80040404 run listed near the
                // top, so they take the fallback.
                case unchecked((int)0x8004029A): return FeatureSwitch.StringTable.GetString(22286);
            }

            // Reached for any hr that no case matched, for example an unlisted success value such
            // as 2, or a negative code outside the listed sets. They all share key 22608 and so
            // return the same text, and the numeric value does not appear in the result. A caller
            // that needs the number alongside the message has to keep hr itself.
            return FeatureSwitch.StringTable.GetString(22608);
        }
    }
}
