/*
 * Forwards each event from the VideoPoint ribbon's buttons, drop-downs and edit box to a method on
 * the one VideoPointFrameWork object held in EventHandler, and keeps no state of its own. Action
 * buttons call a single framework method each. Every SelectionChanged handler, the URL TextChanged
 * handler and both overlay buttons end with WriteTags. The two device drop-downs first call a
 * refresh method. The designer part wires these handlers in InitializeComponent, so EventHandler
 * must be assigned before the user can raise any of these events.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using PresentationPoint.Library;

namespace VP16
{
    public partial class VPRibbon : RibbonBase
    {
        /// <summary>
        /// Assigned from outside this class. While it is null, every handler below throws a
        /// NullReferenceException.
        /// </summary>
        public VideoPointFrameWork EventHandler;

        private void ButtonInsertVP_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtoInsertVP();
        }

        private void ButtonPictureOverlay_Click(object sender, RibbonControlEventArgs e)
        {
            // The overlay is created first and WriteTags runs second, so WriteTags runs after
            // ImageOverlay has done its work.
            EventHandler.ImageOverlay();
            EventHandler.WriteTags();
        }

        private void ButtonRemoveVP_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonRemoveVP();
        }

        private void ButtonTextOverlay_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.TextOverlay();
            EventHandler.WriteTags();
        }

        /// <summary>
        /// Frame rate, input format, source, audio format, audio line and URL changes do nothing
        /// but call WriteTags.
        /// </summary>
        private void DropDownFrameRate_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void DropDownInputFormat_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void DropDownSource_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void DropDownVideoInputDeviceDeviceName_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            // RefreshCameras runs before WriteTags, so WriteTags sees whatever state the refresh
            // leaves behind.
            EventHandler.RefreshCameras();
            EventHandler.WriteTags();
        }
        private void ButtonMiscWebsite_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonMiscWebsite();
        }

        private void ButtonMiscHelp_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonMiscHelp();
        }

        private void ButtonMiscCheckForUpdates_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonMiscCheckForUpdates();
        }

        private void ButtonMiscAbout_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonMiscAbout();
        }

        private void ButtonTestVP_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonTestVP();
        }


        private void DropDownAudioInputDeviceInputDevice_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            // Same order as the video device handler: RefreshAudios first, then WriteTags.
            EventHandler.RefreshAudios();
            EventHandler.WriteTags();
        }

        private void DropDownAudioInputFormat_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void DropDownAudioInputLine_SelectionChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void EditBoxIPCameraURL_TextChanged(object sender, RibbonControlEventArgs e)
        {
            EventHandler.WriteTags();
        }

        private void ButtonDPSettings_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.Settings();
        }

        private void ButtonChromaKey_Click(object sender, RibbonControlEventArgs e)
        {
            EventHandler.ButtonChromaKey();
        }
    }
}
