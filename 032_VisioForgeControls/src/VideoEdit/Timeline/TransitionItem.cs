// The transition items VideoEditCore's Video_Transition_Add overloads build (its
// setters: times, code, the two fade percentages and colour, reverse), and those of its fade methods.
using System;
using System.Drawing;

namespace VisioForge.Controls.VideoEdit
{
    internal static class TransitionItems
    {
        internal sealed class EditTransitionItem : VisioForge.Controls.VideoEdit.Timeline.Timeline.Transition
        {
            public void SetStart(TimeSpan startTime) => StartTime = startTime;

            public void SetStop(TimeSpan stopTime) => StopTime = stopTime;

            public void SetWipeCode(int id) => WipeCode = id;

            public void SetFadeInPercent(int percent) => FadeInPerc = percent;

            public void SetFadeOutPercent(int percent) => FadeOutPerc = percent;

            public void SetFadeColor(Color color) => FadeColor = color;

            public void SetReverse(bool reverse) => Reverse = reverse;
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
