// The transition items VideoEditCore's Video_Transition_Add overloads build, under the obfuscator's names (its
// setters: times, code, the two fade percentages and colour, reverse), and those of its fade methods.
using System;
using System.Drawing;

namespace VisioForge.Controls.VideoEdit
{
    internal static class phXdwFuphGmQy6cLSx
    {
        internal sealed class eo6P6ClZpFBEgYyrQT : VisioForge.Controls.VideoEdit.Timeline.Timeline.Transition
        {
            public void DMjXpPqmsH(TimeSpan startTime) => StartTime = startTime;

            public void N7YXFQZoxh(TimeSpan stopTime) => StopTime = stopTime;

            public void cYhXbMU87b(int id) => WipeCode = id;

            public void Ja2lT3SLEK(int percent) => FadeInPerc = percent;

            public void tWKlm0YOTN(int percent) => FadeOutPerc = percent;

            public void MmUl9RKoPD(Color color) => FadeColor = color;

            public void KIhl7TMg7x(bool reverse) => Reverse = reverse;
        }
    }

    /// <summary>
    /// A fade transition (code 900) as the fade methods give it: its colour and start and stop percentages.
    /// </summary>
    public class FFMPEGFilterTransition : VisioForge.Controls.VideoEdit.Timeline.Timeline.Transition
    {
        public FFMPEGFilterTransition()
        {
            WipeCode = 900;
        }

        public int Duration { get; set; }

        public Color Color { get => FadeColor; set => FadeColor = value; }

        public int TransitionStartX { get => FadeInPerc; set => FadeInPerc = value; }

        public int TransitionStopX { get => FadeOutPerc; set => FadeOutPerc = value; }
    }
}
