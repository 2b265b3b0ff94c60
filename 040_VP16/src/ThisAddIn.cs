using System;

namespace VP16
{
    public partial class ThisAddIn
    {
        /// <summary>
        /// Connects the ribbon and PowerPoint's slide show events to the add-in; made at startup.
        /// </summary>
        private VideoPointFrameWork framework;

        private void ThisAddIn_Startup(object sender, EventArgs e)
        {
            framework = new VideoPointFrameWork();
            Application.SlideShowBegin += framework.SlideShowBegin;
            Application.SlideShowNextSlide += framework.SlideShowNextSlide;
            Application.SlideShowEnd += framework.SlideShowEnd;
            framework.Startup();
        }

        private void ThisAddIn_Shutdown(object sender, EventArgs e)
        {
            framework.Shutdown();
        }

        #region VSTO generated code

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
