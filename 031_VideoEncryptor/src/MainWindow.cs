/*
 * Drives a queue that feeds video files one at a time to the VideoEdit1 component on the advanced
 * panel, with two views (a drag-and-drop panel and an advanced panel) that share the same queue
 * and engine. Dropped or added files go into sourceFiles, and EngineStart takes the head of the
 * queue, sets up input and output, and starts the engine. When the engine stops, its stop event is
 * marshalled to the UI thread, and StopDelegateMethod either starts the next file or resets the
 * active view once the queue is empty. Settings are loaded and the event handlers are wired on
 * Window_Loaded, and settings are saved on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Security.AccessControl;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using VideoEncryptor.Dialogs;
using VideoEncryptor.Panels;
using VisioForge.Types;

namespace VideoEncryptor
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Paths still waiting to be encoded; index 0 is the next file, and each file is removed
        /// once its encode is started.
        /// </summary>
        private List<string> sourceFiles;
        /// <summary>
        /// True while the drag-and-drop panel is shown; it picks which panel's password and
        /// controls are used. It starts false, so the first SwitchPanel call in Window_Loaded makes
        /// the simple panel active.
        /// </summary>
        private bool panelSmallActive;

        public MainWindow()
        {
            InitializeComponent();

            sourceFiles = new List<string>();
        }

        private void SaveSettings()
        {
            // Any existing profile is deleted and the folder is created if missing before the
            // settings are written again.
            var fi = Helpful.SettingsFolder + "VideoEncryptorProfile.txt";

            if (File.Exists(fi))
            {
                File.Delete(fi);
            }

            if (!Directory.Exists(Helpful.SettingsFolder))
            {
                Directory.CreateDirectory(Helpful.SettingsFolder);
            }

            pnAdvancedView.SaveSettings();

            // The password is taken from whichever panel is visible, because each panel has its
            // own password box.
            if (panelSmallActive)
            {
                Settings.Password = pnDragButton.edPassword.Text;
            }
            else
            {
                Settings.Password = pnAdvancedView.edPassword.Text;
            }

            Settings.Save(typeof(Settings), fi);
        }

        private void LoadSettings()
        {
            var fi = Helpful.SettingsFolder + "VideoEncryptorProfile.txt";

            if (File.Exists(fi))
            {
                Settings.Load(typeof(Settings), fi);
            }
        }

        public delegate void StopDelegate();

        public void StopDelegateMethod()
        {
            // Runs after each finished encode. If files remain, the next one starts; otherwise the
            // active view is reset and the completion message is shown.
            if (sourceFiles.Count > 0)
            {
                EngineStart();
            }
            else
            {
                if (panelSmallActive)
                {
                    pnDragButton.pbProgress.Visibility = Visibility.Hidden;
                    pnDragButton.btOpenFile.Visibility = Visibility.Visible;
                    pnDragButton.lbFilename.Visibility = Visibility.Hidden;
                    pnDragButton.DropEnabled = true;
                    pnDragButton.PushProgress(0);
                }
                else
                {
                    pnAdvancedView.pbProgress.Value = 0;
                    pnAdvancedView.ClearSourceFiles();
                }

                // The view toggle is shown again only here, after the last file, because
                // EngineStart hides it for every file.
                btAdvancedView.Visibility = Visibility.Visible;

                System.Windows.MessageBox.Show("All objects sucessfully encrypted");
            }
        }

        private void VideoEditOnStop(object sender, EventArgs eventArgs)
        {
            // The stop event is posted to the window's dispatcher, so StopDelegateMethod updates
            // controls on the UI thread after this handler returns.
            this.Dispatcher.BeginInvoke(new StopDelegate(StopDelegateMethod), new object[0]);
        }

        private void VideoEditOnProgress(object sender, ProgressEventArgs progressEventArgs)
        {
            // Progress is pushed only to the drag panel's bar.
            pnDragButton.PushProgress(progressEventArgs.Progress);
        }

        private void EngineInit()
        {
            // These handlers are subscribed once, from Window_Loaded; subscribing again would
            // start the next file twice per stop.
            pnAdvancedView.VideoEdit1.OnError += new EventHandler<ErrorsEventArgs>(VideoEdit1OnError);
            pnAdvancedView.VideoEdit1.OnProgress += new EventHandler<ProgressEventArgs>(VideoEditOnProgress);
            pnAdvancedView.VideoEdit1.OnStop += new EventHandler<VideoEditStopEventArgs>(VideoEditOnStop);
        }

        private void VideoEdit1OnError(object sender, ErrorsEventArgs errorsEventArgs)
        {
            System.Windows.MessageBox.Show("Error: " + errorsEventArgs.Message);
        }

        private void EngineStart()
        {
            if (LicenseManager.Registered)
            {
                pnAdvancedView.VideoEdit1.SetLicenseKey("VComp=vttype:3;vmajor:2;vminor:1", string.Empty, string.Empty);
            }
            // If the queue is empty, nothing happens, for example when Start is pressed with no
            // files added.
            if (sourceFiles.Count == 0)
            {
                return;
            }

            string filename = sourceFiles[0];

            // The input list is cleared so only this file is used, and the same path serves as
            // both the video and the audio source.
            pnAdvancedView.VideoEdit1.Input_Clear_List();
            pnAdvancedView.VideoEdit1.Input_AddVideoFile(filename);
            pnAdvancedView.VideoEdit1.Input_AddAudioFile(filename, filename);

            // IsChecked is a nullable bool, so only an explicit true turns on the custom output
            // folder.
            pnAdvancedView.VideoEdit1.Output_Filename = Helpful.OutputFilename(filename, pnAdvancedView.cbCustomFolder.IsChecked == true, pnAdvancedView.edCustomFolder.Text);

            // The file is removed before Start, so the count seen on stop is what remains. With
            // three files queued, two remain after the first start, and the completion message
            // comes after the third stop, when the count is 0.
            sourceFiles.RemoveAt(0);

            if (panelSmallActive)
            {
                pnAdvancedView.edPassword.Text = pnDragButton.edPassword.Text;
                // The simple view encodes without a preview, while the advanced view renders video
                // through WPF.
                pnAdvancedView.VideoEdit1.Video_Renderer.Video_Renderer = VFVideoRendererWPF.None;
                pnDragButton.pbProgress.Visibility = Visibility.Visible;
                pnDragButton.btOpenFile.Visibility = Visibility.Hidden;
                pnDragButton.lbFilename.Visibility = Visibility.Visible;
                pnDragButton.lbFilename.Text = "File encrypting: " + Path.GetFileName(filename);
            }
            else
            {
                pnAdvancedView.edPassword.Text = pnAdvancedView.edPassword.Text;
                pnAdvancedView.VideoEdit1.Video_Renderer.Video_Renderer = VFVideoRendererWPF.WPF;
            }

            // ApplySettings runs after the password has been copied into the advanced panel, so
            // the current password goes into this encode.
            pnAdvancedView.ApplySettings();

            btAdvancedView.Visibility = Visibility.Hidden;

            pnAdvancedView.VideoEdit1.Start();
        }

        private void EngineStop()
        {
            pnAdvancedView.VideoEdit1.Stop();
        }

        private bool EngineActive()
        {
            return pnAdvancedView.VideoEdit1.Status == VFVideoEditStatus.Free;
        }

        private void SwitchPanel()
        {
            // The window is resized to fit the panel being shown. For example, a panel 300 wide
            // and 200 high with a 40-high bottom grid gives a window 310 by 280.
            if (panelSmallActive)
            {
                panelSmallActive = false;

                pnAdvancedView.Visibility = Visibility.Visible;
                pnDragButton.Visibility = Visibility.Hidden;

                this.Width = pnAdvancedView.Width + 10;
                this.Height = pnAdvancedView.Height + gdBottom.Height + 40;

                btAdvancedView.Text = "Simple View";
            }
            else
            {
                panelSmallActive = true;

                pnAdvancedView.Visibility = Visibility.Hidden;
                pnDragButton.Visibility = Visibility.Visible;

                this.Width = pnDragButton.Width + 10;
                this.Height = pnDragButton.Height + gdBottom.Height + 40;

                btAdvancedView.Text = "Advanced View";
            }
        }

        #region button.events

        private void TextBlock_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as System.Windows.Controls.TextBlock).FontWeight = System.Windows.FontWeights.Heavy;
        }

        private void TextBlock_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            (sender as System.Windows.Controls.TextBlock).FontWeight = System.Windows.FontWeights.Normal;
        }

        private void btHelp_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        private void btRegister_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            var ak = new RegistrationDialog();
            ak.ShowDialog();
            // The register button is hidden only if the dialog left the product registered.
            if (LicenseManager.Registered)
            {
                btRegister.Visibility = Visibility.Hidden;
            }
        }

        private void btAdvancedView_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SwitchPanel();
        }

        #endregion

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LoadSettings();
            SwitchPanel();
            EngineInit();

            pnDragButton.OnFilesAdded += OnFilesAdded;
            pnDragButton.DropEnabled = true;

            pnAdvancedView.OnStartButton += pnAdvancedView_OnStartButton;
            pnAdvancedView.OnStopButton += pnAdvancedView_OnStopButton;
            pnAdvancedView.OnFilesAdded += OnFilesAdded;

            // A stored key that LicenseManager.ChkStr scores as 0 hides the register button at
            // startup.
            if (!string.IsNullOrEmpty(Settings.LicenseKey))
            {
                if (LicenseManager.ChkStr(Settings.LicenseKey) == 0)
                {
                    btRegister.Visibility = Visibility.Hidden;
                }
            }
        }

        private void pnAdvancedView_OnStopButton(object sender, EventArgs eventArgs)
        {
            // The queue is emptied first, so the stop ends it rather than starting the next file.
            sourceFiles.Clear();
            EngineStop();
        }

        private void pnAdvancedView_OnStartButton(object sender, EventArgs e)
        {
            EngineStart();
        }

        /// <summary>
        /// Adds only paths not already queued.
        /// </summary>
        private void OnFilesAdded(object sender, FilesAddedEventArgs e)
        {
            // In the simple view, dropping files starts encoding at once; the advanced view waits
            // for its Start button.
            Helpful.AddNewFiles(sourceFiles, e.Files);

            if (panelSmallActive)
            {
                EngineStart();
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            SaveSettings();
        }
    }
}
