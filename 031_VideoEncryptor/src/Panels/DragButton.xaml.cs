/*
 * Lets the user pass files to the owner by dropping them on the grid or lock image, or by picking
 * several in an open dialog; both paths raise OnFilesAdded with a list of paths. A drop is
 * accepted only while DropEnabled is true, and it then turns DropEnabled off, so the owner must
 * set it again before the next drop. Dropped paths are checked with Helpful.IsVideoFileByExt,
 * while picked files rely on the dialog's filter. On load, the password box is filled from
 * Settings.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Win32;
using System;

namespace VideoEncryptor.Panels
{
    public partial class DragButton : UserControl
    {
        private OpenFileDialog openFileDialog;
        public event EventHandler<FilesAddedEventArgs> OnFilesAdded;
        public bool DropEnabled { get; set; } = false;

        public DragButton()
        {
            InitializeComponent();
            openFileDialog = new OpenFileDialog();
            openFileDialog.Multiselect = true;
            openFileDialog.Filter = "(video files)|*.mp4;*.avi;*.mkv;*.wmv;*.mov;*.mp3";
        }

        private void OnDrop(DragEventArgs e)
        {
            // With no subscriber, the drop is ignored and DropEnabled keeps its value.
            if (OnFilesAdded == null)
                return;

            if (DropEnabled == false)
                return;

            // This is cleared before the data is read, so a drop that yields no files still uses
            // up the one allowed drop.
            DropEnabled = false;

            var files = e.Data.GetData(DataFormats.FileDrop);
            if (files == null)
                return;

            var vFiles = new List<string>();
            // Entries that are not video files are discarded silently, so the event can fire with
            // an empty list.
            foreach(var s in (string[])files)
            {
                if (Helpful.IsVideoFileByExt(s))
                    vFiles.Add(s);
            }
            OnFilesAdded?.Invoke(this, new FilesAddedEventArgs(vFiles));
        }

        private void edPassword_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clears the text only when it is exactly "password", so a typed password or one
            // loaded from Settings is kept.
            if (edPassword.Text == "password")
            {
                edPassword.Text = String.Empty;
            }
        }

        private void edPassword_GotFocus(object sender, RoutedEventArgs e)
        {
            if (edPassword.Text == "password")
            {
                edPassword.Text = String.Empty;
            }
        }

        private void btOpenFile_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).TextDecorations = System.Windows.TextDecorations.Underline;
        }

        private void btOpenFile_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as TextBlock).TextDecorations = null;
        }

        private void btOpenFile_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(openFileDialog.ShowDialog() == true)
            {
                if (OnFilesAdded != null)
                {
                    var files = new List<string>();
                    foreach (var f in openFileDialog.FileNames)
                    {
                        files.Add(f);
                    }
                    OnFilesAdded?.Invoke(this, new FilesAddedEventArgs(files));
                }
            }
        }

        private void imgLocked_Drop(object sender, DragEventArgs e)
        {
            OnDrop(e);
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            OnDrop(e);
        }

        public void PushProgress(int progress)
        {
            pbProgress.Value = progress;
        }

        private void LoadSettings()
        {
            edPassword.Text = Settings.Password;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LoadSettings();
        }
    }
}
