// Members of VideoEditSlave that Slave 19-55 call and no piece declared (group e4), written from their uses.
using System;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        /// <summary>The custom output's filters are reported as the graph's own are (Slave.29's OnFilterCreated).</summary>
        private void encoder_OnFilterAdded(object sender, FilterEventArgs e)
        {
            this.OnFilterCreated(e.Filter, e.Name, e.CLSID);
        }

        // Call proxies of hidden strings that no readable proxy names (Slave.23/24 log them): each gives "#" + its
        // name, as the hidden-string getters do.
        private static object OYR4brW8TuwQAZot2eO() => "#" + nameof(OYR4brW8TuwQAZot2eO);

        private static object gB3wk0Wbfu0WZeke8Sp() => "#" + nameof(gB3wk0Wbfu0WZeke8Sp);

        private static object uFKx7yWT0fcPUIkr6OI() => "#" + nameof(uFKx7yWT0fcPUIkr6OI);

        private static object vO0do6WWWaZrAokGtsi() => "#" + nameof(vO0do6WWWaZrAokGtsi);

        private static object H14guSWhuR8g5SgGfrI() => "#" + nameof(H14guSWhuR8g5SgGfrI);

        private static object ggfFOnWQKeK0NDp48uL() => "#" + nameof(ggfFOnWQKeK0NDp48uL);

        private static object ETvqlIWLy0FOjsx4pYG() => "#" + nameof(ETvqlIWLy0FOjsx4pYG);

        private static object oSPqjMWipnbVX8fRdgx() => "#" + nameof(oSPqjMWipnbVX8fRdgx);

        private static object GBMc5LWS0JAB8Ho8Hra() => "#" + nameof(GBMc5LWS0JAB8Ho8Hra);

        private static object DYKGU5WJ1OPR5sVoOg7() => "#" + nameof(DYKGU5WJ1OPR5sVoOg7);

        private static object fV1WOaW3vhEWHhjdFwY() => "#" + nameof(fV1WOaW3vhEWHhjdFwY);

        private static object C09gBaWMbg97RnqkJyB() => "#" + nameof(C09gBaWMbg97RnqkJyB);

        private static object cPj11mWGaT80DOmIyfd() => "#" + nameof(cPj11mWGaT80DOmIyfd);
    }
}
