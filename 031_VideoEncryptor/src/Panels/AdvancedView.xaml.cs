/*
 * A WPF panel that collects source files, H.264/AAC MP4 encoder options and a password, and turns
 * them into a password-encrypted MP4 output format on the embedded VideoEdit1 control. The Start
 * button raises OnFilesAdded with the current file list and then OnStartButton, so processing is
 * left to subscribers. The static Settings class is shared state: SaveSettings copies the controls
 * into it, LoadSettings copies it back, and the Loaded handler calls LoadSettings only when a
 * positive video bitrate is stored. Each combo box's item order must match the enum order used by
 * ApplySettings, SaveSettings and the lookup arrays in LoadSettings.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Microsoft.Win32;
using VisioForge.Types;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;

namespace VideoEncryptor.Panels
{
    public partial class AdvancedView : UserControl
    {
        /// <summary>
        /// Created once in the constructor, so the multiselect flag and the three-entry filter
        /// (presentations, eBooks, all files) are set only once and the same instance is reused on
        /// every Add click.
        /// </summary>
        private OpenFileDialog openFileDialog;

        /// <summary>
        /// Kept in step with lbSourceFiles.Items: each add or clear changes both. This list, not
        /// the ListBox, is what OnFilesAdded receives. Files are appended without a duplicate
        /// check, so picking the same file twice lists it twice.
        /// </summary>
        private List<string> sourceFiles;

        public AdvancedView()
        {
            this.InitializeComponent();

            this.sourceFiles = new List<string>();

            this.openFileDialog = new OpenFileDialog
            {
                Multiselect = true,
                Filter = "Presentation (*.pdf;*.pps;*.ppsx;*.ppt;*.pptx)|*.pdf;*.pps;*.ppsx;*.ppt;*.pptx|eBook (*.epub)|*.epub|All files|*.*"
            };
        }

        /// <summary>
        /// Raised by btStart_Click after OnFilesAdded. Each event is null-checked before it is
        /// invoked, so having no subscriber is harmless.
        /// </summary>
        public event EventHandler<EventArgs> OnStartButton;

        public event EventHandler<EventArgs> OnStopButton;

        public event EventHandler<FilesAddedEventArgs> OnFilesAdded;

        /// <summary>
        /// Sets default selections first, so that LoadSettings, if it runs, can overwrite them with
        /// stored values. By the mappings in ApplySettings, profile index 1 means Baseline and
        /// level index 0 means LevelAuto. AAC object index 1 becomes enum value 2 because of the +1
        /// offset.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.cbH264Profile.SelectedIndex = 1;
            this.cbH264Level.SelectedIndex = 0;
            this.cbH264RateControl.SelectedIndex = 0;
            this.cbH264MBEncoding.SelectedIndex = 0;
            this.cbAACOutput.SelectedIndex = 0;
            this.cbAACMPEGVersion.SelectedIndex = 0;
            this.cbAACObject.SelectedIndex = 1;
            this.cbAACBitrate.SelectedIndex = 12;
            this.cbH264PictureType.SelectedIndex = 0;
            this.cbH264TargetUsage.SelectedIndex = 0;
            // Must run before LoadSettings, because LoadSettings ANDs the stored UseNVENC flag
            // with IsEnabled. On a machine without NVENC support, the box therefore stays
            // unchecked even when the setting is true.
            this.cbUseNVENC.IsEnabled = VisioForge.Controls.UI.WPF.VideoEdit.Filter_Supported_NVENC();

            // A positive stored bitrate is used as the sign that settings were saved before. A
            // saved bitrate of 0, for example from an unparseable bitrate field, means every
            // stored value is skipped on the next load.
            if (Settings.MP4_Video_Bitrate > 0)
            {
                this.LoadSettings();
            }

            // The box is hidden, but LoadSettings still sets its IsChecked and SaveSettings still
            // stores it in Settings.JoinFiles.
            this.cbJoinFiles.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Clears the placeholder text only on an exact match, so a real password is never wiped.
        /// The placeholder is not restored when the box is left empty.
        /// </summary>
        private void edPassword_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (this.edPassword.Text == "enter password here")
            {
                this.edPassword.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same placeholder check as the mouse-down handler, so keyboard focus also clears the
        /// text. If the box never gets focus, ApplySettings uses the placeholder text as the
        /// encryption key.
        /// </summary>
        private void edPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            if (this.edPassword.Text == "enter password here")
            {
                this.edPassword.Text = string.Empty;
            }
        }

        private void VideoEdit1_OnProgress(object sender, ProgressEventArgs e)
        {
            // The reported progress is assigned directly, so how it displays depends on the
            // Minimum and Maximum set on pbProgress.
            this.pbProgress.Value = e.Progress;
        }

        private void btAddFiles_Click(object sender, RoutedEventArgs e)
        {
            // ShowDialog returns bool?, so Cancel (false) and null both skip the loop. Every
            // selected name is appended to both collections.
            if (this.openFileDialog.ShowDialog() == true)
            {
                foreach (var file in this.openFileDialog.FileNames)
                {
                    this.sourceFiles.Add(file);
                    this.lbSourceFiles.Items.Add(file);
                }
            }
        }

        private void btClearList_Click(object sender, RoutedEventArgs e)
        {
            // Clears both collections together so the ListBox and the list stay in step.
            this.sourceFiles.Clear();
            this.lbSourceFiles.Items.Clear();
        }

        /// <summary>
        /// The file list is raised first, so subscribers receive it before the start notification.
        /// The sourceFiles list object itself is passed to FilesAddedEventArgs.
        /// </summary>
        private void btStart_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnFilesAdded != null)
            {
                this.OnFilesAdded(this, new FilesAddedEventArgs(this.sourceFiles));
            }

            if (this.OnStartButton != null)
            {
                this.OnStartButton(this, new EventArgs());
            }
        }

        private void btStop_Click(object sender, RoutedEventArgs e)
        {
            if (this.OnStopButton != null)
            {
                this.OnStopButton(this, new EventArgs());
            }
        }

        /// <summary>
        /// Public counterpart of btClearList_Click, letting the host empty the list, for example
        /// after a run.
        /// </summary>
        public void ClearSourceFiles()
        {
            this.sourceFiles.Clear();
            this.lbSourceFiles.Items.Clear();
        }

        /// <summary>
        /// Builds a new VFMP4Output from the current controls and assigns it to
        /// VideoEdit1.Output_Format. It does not write to Settings; SaveSettings does that
        /// separately.
        /// </summary>
        public void ApplySettings()
        {
            int num;

            VFMP4Output mp4_output_format = new VFMP4Output();

            // IsChecked is bool?; both null and false select the Sharpstream software mode.
            if (this.cbUseNVENC.IsChecked == true)
            {
                mp4_output_format.MP4Mode = VFMP4Mode.vfmp4Nvenc;
            }
            else
            {
                mp4_output_format.MP4Mode = VFMP4Mode.vfmp4Sharpstream;
            }

            // Only the software path reads the H.264 controls. The NVENC branch uses a fixed H264
            // profile, Level42 and bitrate 2000, and ignores every H.264 control. The AAC and
            // encryption settings below apply to both paths.
            if (mp4_output_format.MP4Mode != VFMP4Mode.vfmp4Nvenc)
            {
                // There is no default case, so a SelectedIndex of -1 or above 5 leaves Profile at
                // the value VFMP4Output starts with. The same holds for the level, target-usage
                // and picture-type switches.
                switch (cbH264Profile.SelectedIndex)
                {
                    case 0:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileAuto;
                        break;
                    case 1:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileBaseline;
                        break;
                    case 2:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileMain;
                        break;
                    case 3:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileHigh;
                        break;
                    case 4:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileHigh10;
                        break;
                    case 5:
                        mp4_output_format.Video.Profile = VFH264Profile.ProfileHigh422;
                        break;
                }

                // Level is an int property, so each enum value is cast. Indexes 0 to 15 map to the
                // sixteen levels in the same order as the LoadSettings lookup array.
                switch (cbH264Level.SelectedIndex)
                {
                    case 0:
                        mp4_output_format.Video.Level = (int)VFH264Level.LevelAuto;
                        break;
                    case 1:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level1;
                        break;
                    case 2:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level11;
                        break;
                    case 3:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level12;
                        break;
                    case 4:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level13;
                        break;
                    case 5:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level2;
                        break;
                    case 6:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level21;
                        break;
                    case 7:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level22;
                        break;
                    case 8:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level3;
                        break;
                    case 9:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level31;
                        break;
                    case 10:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level32;
                        break;
                    case 11:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level4;
                        break;
                    case 12:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level41;
                        break;
                    case 13:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level42;
                        break;
                    case 14:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level5;
                        break;
                    case 15:
                        mp4_output_format.Video.Level = (int)VFH264Level.Level51;
                        break;
                }

                switch (cbH264TargetUsage.SelectedIndex)
                {
                    case 0:
                        mp4_output_format.Video.TargetUsage = VFH264TargetUsage.Auto;
                        break;
                    case 1:
                        mp4_output_format.Video.TargetUsage = VFH264TargetUsage.BestQuality;
                        break;
                    case 2:
                        mp4_output_format.Video.TargetUsage = VFH264TargetUsage.Balanced;
                        break;
                    case 3:
                        mp4_output_format.Video.TargetUsage = VFH264TargetUsage.BestSpeed;
                        break;
                }

                switch (cbH264PictureType.SelectedIndex)
                {
                    case 0:
                        mp4_output_format.Video.PictureType = VFH264PictureType.Auto;
                        break;
                    case 1:
                        mp4_output_format.Video.PictureType = VFH264PictureType.Frame;
                        break;
                    case 2:
                        mp4_output_format.Video.PictureType = VFH264PictureType.TFF;
                        break;
                    case 3:
                        mp4_output_format.Video.PictureType = VFH264PictureType.BFF;
                        break;
                }

                // Rate control and macroblock encoding are cast straight from the combo index, so
                // item order must equal the enum's numeric order. An index of -1 passes -1
                // through.
                mp4_output_format.Video.RateControl = (int)(VFH264RateControl)this.cbH264RateControl.SelectedIndex;

                mp4_output_format.Video.MBEncoding = (VFH264MBEncoding)this.cbH264MBEncoding.SelectedIndex;

                // GOP is stored as an int flag here (1 or 0) but as a bool in Settings.GOP.
                mp4_output_format.Video.GOP = this.cbH264GOP.IsChecked == true ? 1 : 0;

                mp4_output_format.Video.BitrateAuto = this.cbH264AutoBitrate.IsChecked == true;

                // TryParse sets num to 0 when it fails, so empty or non-numeric text such as "abc"
                // becomes 0. The same num is reused, and each parse overwrites it.
                int.TryParse(this.edH264IDR.Text, out num);
                mp4_output_format.Video.IDR_Period = num;

                int.TryParse(this.edH264P.Text, out num);
                mp4_output_format.Video.P_Period = num;

                int.TryParse(this.edH264Bitrate.Text, out num);
                mp4_output_format.Video.Bitrate = num;
            }
            else
            {
                mp4_output_format.Video_NVENC.Profile = VFNVENCVideoEncoderProfile.H264;
                mp4_output_format.Video_NVENC.Level = VisioForge.Types.FFMPEGEXE.NVENCLevel.Level42;
                mp4_output_format.Video_NVENC.Bitrate = Convert.ToInt32(2000);
            }

            // Parses the combo's displayed text, so an item reading "128" gives 128, while text
            // with non-digit characters gives 0.
            int.TryParse(this.cbAACBitrate.Text, out num);
            mp4_output_format.Audio_AAC.Bitrate = num;

            mp4_output_format.Audio_AAC.Version = (VFAACVersion)this.cbAACMPEGVersion.SelectedIndex;

            mp4_output_format.Audio_AAC.Output = (VFAACOutput)this.cbAACOutput.SelectedIndex;

            // The object enum is offset by one from the combo index: index 0 maps to value 1.
            // LoadSettings subtracts 1 to reverse this.
            mp4_output_format.Audio_AAC.Object = (VFAACObject)(this.cbAACObject.SelectedIndex + 1);

            // Encryption is turned on for every output. The key is the password box text, applied
            // in frame mode with the H.264 software plus AAC format.
            mp4_output_format.Encryption = true;
            mp4_output_format.Encryption_Format = VFEncryptionFormat.MP4_H264_SW_AAC;
            mp4_output_format.Encryption_KeyType = VFEncryptionKeyType.Password;
            mp4_output_format.Encryption_Key = this.edPassword.Text;
            mp4_output_format.Encryption_Mode = VFEncryptionMode.vfemFrame;

            this.VideoEdit1.Output_Format = mp4_output_format;
        }

        /// <summary>
        /// Uses the same index-to-enum mappings as ApplySettings but stores the results in
        /// Settings. Both methods must change together when a combo box's items change.
        /// </summary>
        public void SaveSettings()
        {
            Settings.OutputFolder = this.edCustomFolder.Text;
            Settings.UseCustomOutputFolder = this.cbCustomFolder.IsChecked == true;
            Settings.JoinFiles = this.cbJoinFiles.IsChecked == true;
            // When NVENC is unsupported the box cannot be checked, so false is stored.
            Settings.UseNVENC = cbUseNVENC.IsChecked == true;

            switch (cbH264Profile.SelectedIndex)
            {
                case 0:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileAuto;
                    break;
                case 1:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileBaseline;
                    break;
                case 2:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileMain;
                    break;
                case 3:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileHigh;
                    break;
                case 4:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileHigh10;
                    break;
                case 5:
                    Settings.MP4_Video_Profile = VFH264Profile.ProfileHigh422;
                    break;
            }

            switch (cbH264Level.SelectedIndex)
            {
                case 0:
                    Settings.MP4_Video_Level = VFH264Level.LevelAuto;
                    break;
                case 1:
                    Settings.MP4_Video_Level = VFH264Level.Level1;
                    break;
                case 2:
                    Settings.MP4_Video_Level = VFH264Level.Level11;
                    break;
                case 3:
                    Settings.MP4_Video_Level = VFH264Level.Level12;
                    break;
                case 4:
                    Settings.MP4_Video_Level = VFH264Level.Level13;
                    break;
                case 5:
                    Settings.MP4_Video_Level = VFH264Level.Level2;
                    break;
                case 6:
                    Settings.MP4_Video_Level = VFH264Level.Level21;
                    break;
                case 7:
                    Settings.MP4_Video_Level = VFH264Level.Level22;
                    break;
                case 8:
                    Settings.MP4_Video_Level = VFH264Level.Level3;
                    break;
                case 9:
                    Settings.MP4_Video_Level = VFH264Level.Level31;
                    break;
                case 10:
                    Settings.MP4_Video_Level = VFH264Level.Level32;
                    break;
                case 11:
                    Settings.MP4_Video_Level = VFH264Level.Level4;
                    break;
                case 12:
                    Settings.MP4_Video_Level = VFH264Level.Level41;
                    break;
                case 13:
                    Settings.MP4_Video_Level = VFH264Level.Level42;
                    break;
                case 14:
                    Settings.MP4_Video_Level = VFH264Level.Level5;
                    break;
                case 15:
                    Settings.MP4_Video_Level = VFH264Level.Level51;
                    break;
            }

            switch (cbH264TargetUsage.SelectedIndex)
            {
                case 0:
                    Settings.MP4_Video_Target_Usage = VFH264TargetUsage.Auto;
                    break;
                case 1:
                    Settings.MP4_Video_Target_Usage = VFH264TargetUsage.BestQuality;
                    break;
                case 2:
                    Settings.MP4_Video_Target_Usage = VFH264TargetUsage.Balanced;
                    break;
                case 3:
                    Settings.MP4_Video_Target_Usage = VFH264TargetUsage.BestSpeed;
                    break;
            }

            switch (cbH264PictureType.SelectedIndex)
            {
                case 0:
                    Settings.MP4_Video_PictureType = VFH264PictureType.Auto;
                    break;
                case 1:
                    Settings.MP4_Video_PictureType = VFH264PictureType.Frame;
                    break;
                case 2:
                    Settings.MP4_Video_PictureType = VFH264PictureType.TFF;
                    break;
                case 3:
                    Settings.MP4_Video_PictureType = VFH264PictureType.BFF;
                    break;
            }

            // Cast straight from the index, so LoadSettings can cast back with (int) only if item
            // order equals enum order.
            Settings.MP4_Video_RateControl = (VFH264RateControl)cbH264RateControl.SelectedIndex;

            Settings.MP4_Video_MBEncoding = (VFH264MBEncoding)cbH264MBEncoding.SelectedIndex;

            Settings.MP4_Video_GOP = this.cbH264GOP.IsChecked == true;

            Settings.MP4_Video_BitrateAuto = this.cbH264AutoBitrate.IsChecked == true;

            // Failed parses are stored as 0. A stored video bitrate of 0 makes the Loaded handler
            // skip LoadSettings next time.
            int num;
            int.TryParse(this.edH264IDR.Text, out num);
            Settings.MP4_Video_IDR_Period = num;

            int.TryParse(this.edH264P.Text, out num);
            Settings.MP4_Video_P_Period = num;

            int.TryParse(this.edH264Bitrate.Text, out num);
            Settings.MP4_Video_Bitrate = num;

            int.TryParse(this.cbAACBitrate.Text, out num);
            Settings.MP4_Audio_AAC_Bitrate = num;

            Settings.MP4_Audio_AAC_Version = (VFAACVersion)this.cbAACMPEGVersion.SelectedIndex;

            Settings.MP4_Audio_AAC_Output = (VFAACOutput)this.cbAACOutput.SelectedIndex;

            Settings.MP4_Audio_AAC_Object = (VFAACObject)(this.cbAACObject.SelectedIndex + 1);
        }

        /// <summary>
        /// Reverses SaveSettings. Profile, level and target usage are found through lookup arrays,
        /// while the other enums are cast directly to indexes.
        /// </summary>
        public void LoadSettings()
        {
            this.cbCustomFolder.IsChecked = Settings.UseCustomOutputFolder;
            // Both output-folder boxes are set from one flag, so exactly one of them is checked
            // after loading.
            this.cbSameFolderAsSource.IsChecked = !Settings.UseCustomOutputFolder;
            this.edCustomFolder.Text = Settings.OutputFolder;
            this.cbJoinFiles.IsChecked = Settings.JoinFiles;
            // ANDs with IsEnabled, so this depends on the Loaded handler having set IsEnabled
            // first.
            this.cbUseNVENC.IsChecked = Settings.UseNVENC && cbUseNVENC.IsEnabled;

            this.edPassword.Text = Settings.Password;

            // Array.IndexOf returns -1 when the stored value is not in the array, which leaves the
            // combo with no selection. Otherwise, for example, ProfileMain gives index 2, matching
            // case 2 in SaveSettings.
            this.cbH264Profile.SelectedIndex = Array.IndexOf(
                new[] { VFH264Profile.ProfileAuto, VFH264Profile.ProfileBaseline, VFH264Profile.ProfileMain, VFH264Profile.ProfileHigh, VFH264Profile.ProfileHigh10, VFH264Profile.ProfileHigh422 },
                Settings.MP4_Video_Profile);
            // Array order must match the level switch in SaveSettings: Level3 is at index 8, and
            // Level51 is the last entry at index 15.
            this.cbH264Level.SelectedIndex = Array.IndexOf(
                new[]
                {
                    VFH264Level.LevelAuto, VFH264Level.Level1, VFH264Level.Level11, VFH264Level.Level12, VFH264Level.Level13, VFH264Level.Level2, VFH264Level.Level21, VFH264Level.Level22,
                    VFH264Level.Level3, VFH264Level.Level31, VFH264Level.Level32, VFH264Level.Level4, VFH264Level.Level41, VFH264Level.Level42, VFH264Level.Level5, VFH264Level.Level51
                },
                Settings.MP4_Video_Level);
            this.cbH264TargetUsage.SelectedIndex = Array.IndexOf(
                new[] { VFH264TargetUsage.Auto, VFH264TargetUsage.BestQuality, VFH264TargetUsage.Balanced, VFH264TargetUsage.BestSpeed },
                Settings.MP4_Video_Target_Usage);
            // Picture type is saved through a switch (Auto, Frame, TFF, BFF for indexes 0 to 3)
            // but loaded by casting. The round trip holds only if those enum values are 0 to 3 in
            // that order.
            this.cbH264PictureType.SelectedIndex = (int)Settings.MP4_Video_PictureType;
            this.cbH264RateControl.SelectedIndex = (int)Settings.MP4_Video_RateControl;

            this.cbH264MBEncoding.SelectedIndex = (int)Settings.MP4_Video_MBEncoding;
            this.cbH264GOP.IsChecked = Settings.MP4_Video_GOP;

            this.cbH264AutoBitrate.IsChecked = Settings.MP4_Video_BitrateAuto;

            // Written with the invariant culture; SaveSettings and ApplySettings parse these
            // integers back with int.TryParse.
            this.edH264IDR.Text = Settings.MP4_Video_IDR_Period.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.edH264P.Text = Settings.MP4_Video_P_Period.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.edH264Bitrate.Text = Settings.MP4_Video_Bitrate.ToString(System.Globalization.CultureInfo.InvariantCulture);

            // Sets the editable combo's text rather than its SelectedIndex, so a stored bitrate
            // not among the items is still shown and parsed later.
            this.cbAACBitrate.Text = Settings.MP4_Audio_AAC_Bitrate.ToString(System.Globalization.CultureInfo.InvariantCulture);
            this.cbAACMPEGVersion.SelectedIndex = (int)Settings.MP4_Audio_AAC_Version;
            this.cbAACOutput.SelectedIndex = (int)Settings.MP4_Audio_AAC_Output;
            // Subtracts 1 to reverse the +1 offset used when saving; stored value 2 selects index
            // 1.
            this.cbAACObject.SelectedIndex = (int)Settings.MP4_Audio_AAC_Object - 1;
        }

        private void btSelectFolder_Click(object sender, RoutedEventArgs e)
        {
            // The chosen path is written to both the text box and Settings.OutputFolder right
            // away, unlike the other fields, which reach Settings only through SaveSettings. The
            // custom-folder checkbox is not changed.
            var folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                edCustomFolder.Text = folderBrowserDialog.SelectedPath;
                Settings.OutputFolder = folderBrowserDialog.SelectedPath;
            }
        }
    }
}
