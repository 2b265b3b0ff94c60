using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Drive.v3;
using Google.Apis.PeopleService.v1;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.Util.Store;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace ShareTool
{
    public partial class Form1 : Form
    {
        #region Private Instance Fields
        private DriveService driveService;

        private string ToolCamFolderId = string.Empty;
        private string clientID = "YOUR_CLIENT_ID.apps.googleusercontent.com";
        private string clientSecret = "YOUR_CLIENT_SECRET";
        private string fullname = "";

        private bool directUpload = false;
        #endregion

        public Form1()
        {
            Load += Form1_Load;
            InitializeComponent();
        }

        // Google Drive OAuth Authorization
        private void InitializeOAuth()
        {
            // The DriveFile scope only reaches files and folders this app created or opened.
            // Folder lookups and listings therefore never see other items in the user's Drive.
            string[] scopes = { DriveService.Scope.DriveFile, PeopleServiceService.Scope.UserinfoEmail, PeopleServiceService.Scope.UserinfoProfile };
            // FileDataStore treats this path as a folder even though it ends in "token.json". It
            // sits inside the "ToolCam" folder that sign-out deletes, so signing out also discards
            // the saved token.
            string tokenDir = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolCam"), "token.json");
            try
            {
                // Authorize user using OAuth2
                var credential =
                    GoogleWebAuthorizationBroker.AuthorizeAsync(
                        new ClientSecrets { ClientId = clientID, ClientSecret = clientSecret },
                        scopes,
                        "user",
                        System.Threading.CancellationToken.None,
                        new FileDataStore(tokenDir, true)).Result;

                if (credential == null) { return; }


                // Initialize Google Drive
                driveService = new DriveService(new BaseClientService.Initializer
                {
                    HttpClientInitializer = credential,
                    ApplicationName = "ToolCam"
                });

                // Getting the user details
                PeopleServiceService peopleService = new PeopleServiceService(new Google.Apis.Services.BaseClientService.Initializer()
                {
                    HttpClientInitializer = credential,
                    ApplicationName = "ToolCam"
                });

                var request = peopleService.People.Get("people/me");
                // People.Get returns nothing useful unless PersonFields names the fields wanted.
                request.PersonFields = "names,emailAddresses";   // Request the fields "names" and "emailAddresses"

                // Execute the request to get the person
                var person = request.Execute();

                // Access the name and email address
                string firstName = person.Names[0].GivenName;   // First name
                string email = person.EmailAddresses[0].Value; // Email address
                // An empty Names or EmailAddresses list throws here and lands in the catch below.
                // By then driveService is already set, so Drive calls still work even though the
                // profile label is not updated.
                fullname = person.Names[0].DisplayName;         // Full name
                lblProfile.Text = $"Signed in as {firstName} ({email})";
            }
            catch (Exception)
            {
                Interaction.MsgBox("Failed to sign in user. Please try again later.", MsgBoxStyle.OkOnly);
            }
        }

        // Warn if Drive is not initialized
        private void DriveIsInitialized()
        {
            // This only warns. The callers go on to CreateToolCamFolder and ListToolCamFiles,
            // which do their own null checks.
            if (driveService is null)
            {
                Interaction.MsgBox("Please first sign into Google Drive for DorleZa to upload and share files!", MsgBoxStyle.OkOnly);
            }
        }

        private void CreateToolCamFolder()
        {
            if (driveService is object)
            {
                var listRequest = driveService.Files.List();
                // If several folders share this name, the first one returned is reused.
                listRequest.Q = "mimeType='application/vnd.google-apps.folder' and name='DorleZa'";
                listRequest.Fields = "files(id, name)";

                var folderList = listRequest.Execute().Files;

                if (folderList is object && folderList.Count > 0)
                {
                    ToolCamFolderId = folderList[0].Id;
                    return;
                }
                else
                {
                    // Create the folder if it doesn't exist
                    var folderMetadata = new Google.Apis.Drive.v3.Data.File { Name = "DorleZa", MimeType = "application/vnd.google-apps.folder" };
                    var request = driveService.Files.Create(folderMetadata);
                    request.Fields = "id";
                    var folder = request.Execute();
                    ToolCamFolderId = folder.Id;

                    Interaction.MsgBox("A dedicated folder called 'DorleZa' has been created for you in Google Drive.", MsgBoxStyle.OkOnly);
                }
            }
        }

        // Converting byte count to a human readable string
        private string BytesToString(long byteCount)
        {
            string[] suf = { "B", "KB", "MB", "GB", "TB" };
            int place = 0;
            // The loop stops at TB, so larger values stay in TB rather than overflowing the suffix
            // array.
            while (byteCount >= 1024 && place < suf.Length - 1)
            {
                // The value is rounded at every step, so the shown size is approximate. For
                // example, 1,610,612,736 bytes becomes 1,572,864, then 1,536, then 1.5, which
                // rounds to 2 and prints as "2.0 GB".
                byteCount = (long)Math.Round(byteCount / 1024d);
                place += 1;
            }

            // byteCount is a whole number, so the ".0" is always zero.
            return string.Format("{0:0.0} {1}", byteCount, suf[place]);
        }

        // List files in DorleZa folder
        private void ListToolCamFiles()
        {
            if ((driveService is null))
            {
                Interaction.MsgBox("Drive Service not initialized. Please sign in first.", MsgBoxStyle.OkOnly);
                return;
            }
            // Query files with the valid filter
            var request = driveService.Files.List();
            // The query depends on CreateToolCamFolder having set the folder id first. With an
            // empty id the query matches no parent.
            request.Q = "'" + ToolCamFolderId + "' in parents";
            request.Fields = "files(id, name, modifiedTime, size, md5Checksum)";

            var files = request.Execute().Files;

            ListView1.Items.Clear();
            foreach (var file in files)
            {
                var item = new ListViewItem();
                item.Text = file.Name;
                // The Drive file id is kept in Tag. Selection, sharing and deletion all read it
                // back from here.
                item.Tag = file.Id;

                // ModifiedTimeDateTimeOffset.Value throws when the field is absent, so every
                // listed file must carry a modified time.
                string m_datetime = file.ModifiedTimeDateTimeOffset.Value.LocalDateTime.ToString("MM/dd/yyyy h:mm tt");
                item.SubItems.Add(m_datetime);

                // Size arrives as a nullable long and goes through a string to be parsed, so it
                // must be present for each listed file.
                item.SubItems.Add(BytesToString(long.Parse(file.Size.ToString())));
                ListView1.Items.Add(item);
            }
        }

        // Returns a string of drive storage info
        public string GetDriveStorageInfo()
        {
            if (driveService is null)
            {
                return "";
            }
            // Retrieve storage quota and usage
            var aboutRequest = driveService.About.Get();
            aboutRequest.Fields = "storageQuota";
            var about = aboutRequest.Execute();

            // Get used and total storage
            var usedSpace = (double?)about.StorageQuota.Usage;
            var totalSpace = (double?)about.StorageQuota.Limit;

            // Convert to GB for easier readability
            double? usedSpaceGB = usedSpace / 1073741824;
            // 1073741824 is 1024 cubed, the number of bytes in one GB. For example, 5,368,709,120
            // bytes gives 5.00 GB.
            double? totalSpaceGB = totalSpace / 1073741824;
            // Nullable arithmetic carries a null through. A missing Limit leaves the total and the
            // percentage blank in the formatted string.
            double? percentUsed = (usedSpaceGB / totalSpaceGB) * 100;

            return string.Format("Used Space: {0:F2} GB, Total Space: {1:F2} GB, Used: {2:F2}%", usedSpaceGB, totalSpaceGB, percentUsed);

        }

        // Uploads a file to Google Drive
        private void UploadFile(string fileToUpload)
        {
            // Without a Drive service the request is ignored with no message.
            if (driveService is object)
            {
                // Ensure there isn't already an upload in progress
                if (bgWorker.IsBusy)
                {
                    Interaction.MsgBox("Another upload is in progress. Please wait.", MsgBoxStyle.OkOnly);
                    return;
                }

                // Reset the progress bar before starting
                ProgressBar1.Value = 0;

                // Start the upload in the background
                bgWorker.RunWorkerAsync(fileToUpload);
            }
        }

        // Background upload event handler
        private void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            string filePath = (string)e.Argument;

            // Create file metadata for Google Drive
            var fileMetadata = new Google.Apis.Drive.v3.Data.File
            {
                Name = Path.GetFileName(filePath),
                Parents = new List<string> { ToolCamFolderId }
            };

            // The stream is opened on the worker thread and stays open for the whole chunked
            // upload.
            FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
            var request = driveService.Files.Create(fileMetadata, stream, "application/octet-stream");
            request.Fields = "id";
            // MinimumChunkSize is 256 KB. Progress is reported once per chunk, not per byte.
            request.ChunkSize = ResumableUpload.MinimumChunkSize; // Ensure chunked upload

            // Track upload progress using ProgressChanged event
            request.ProgressChanged += (IUploadProgress p) =>
            {
                // Progress is reported as a percentage of the local file length. For example,
                // 524,288 bytes sent of 1,048,576 gives 50. The checked cast throws instead of
                // wrapping if the value exceeds the int range.
                bgWorker.ReportProgress(checked((int)Math.Round((double)(p.BytesSent * 100L) / stream.Length)));
            };

            // Perform the actual upload
            var uploadProgress = request.Upload();
            stream.Close();

            // Return the result
            if (uploadProgress.Status == UploadStatus.Completed)
            {
                // ResponseBody holds the created file's metadata, and only its id was requested.
                e.Result = request.ResponseBody; // Uploaded file metadata
            }
            else
            {
                // A null result is what RunWorkerCompleted tests to skip the select-and-email
                // step.
                e.Result = null; // Upload failed
            }
        }

        // Background upload event handler
        private void bgWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            ProgressBar1.Value = e.ProgressPercentage; // Update UI with progress
        }

        // When a background upload completes
        private void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler runs on the UI thread, so controls can be touched directly. The bar and
            // message appear only when the upload succeeded.
            if (e.Error is object || e.Result is null)
            {
                Interaction.MsgBox("File upload failed.", MsgBoxStyle.OkOnly);
                return;
            }
            ProgressBar1.Value = 100;

            Interaction.MsgBox("File upload complete!", MsgBoxStyle.OkOnly);

            // Refresh file listing after upload
            ListToolCamFiles();

            // Get the uploaded file ID from the result
            if (directUpload && e.Result is Google.Apis.Drive.v3.Data.File)
            {
                string uploadedFileId = ((Google.Apis.Drive.v3.Data.File)e.Result).Id;

                // Find and select the uploaded file in the ListView
                SelectFileIDInListView(uploadedFileId);

                // Send the file via email
                btnSendEmail.PerformClick();
            }
        }

        // Select file in listview
        private void SelectFileIDInListView(string uploadedFileId)
        {
            foreach (ListViewItem item in ListView1.Items)
            {
                // The comparison uses the Drive id stored in Tag, not the file name, since names
                // can repeat.
                if (item.Tag.ToString() == uploadedFileId)
                {
                    item.Selected = true;
                    ListView1.Focus(); // Ensure the selection is visible
                    item.EnsureVisible(); // Scroll to the item if needed
                    break;
                }
            }
        }

        // Get a shareable link for selected file
        private object GetShareUrl(string fileId)
        {
            if (driveService is null)
            {
                return "";
            }
            var permission = new Google.Apis.Drive.v3.Data.Permission()
            {
                Type = "anyone",
                Role = "reader"
            };
            // This grants read access to anyone who has the link. Every call adds the permission
            // again before the link is fetched.
            driveService.Permissions.Create(permission, fileId).Execute();

            // Return the view link
            var fileRequest = driveService.Files.Get(fileId);
            fileRequest.Fields = "webViewLink";
            return fileRequest.Execute().WebViewLink;
        }

        // Deleting a file on Google Drive
        private void DeleteFile(string selectedFileId, bool permanentDelete = true)
        {
            if (driveService is object)
            {

                if (permanentDelete)
                {
                    try
                    {
                        driveService.Files.Delete(selectedFileId).Execute();
                        Interaction.MsgBox("File deleted successfully!", MsgBoxStyle.OkOnly);
                    }
                    catch (Exception ex)
                    {
                        Interaction.MsgBox("An error occurred while deleting the file: " + ex.Message, MsgBoxStyle.OkOnly);
                    }
                }
                else
                {
                    try
                    {
                        var trashedFile = new Google.Apis.Drive.v3.Data.File { Trashed = true };
                        driveService.Files.Update(trashedFile, selectedFileId).Execute();
                        Interaction.MsgBox("File sent to trash successfully!", MsgBoxStyle.OkOnly);
                    }
                    catch (Exception ex)
                    {
                        Interaction.MsgBox("An error occurred while sending the file to trash: " + ex.Message, MsgBoxStyle.OkOnly);
                    }
                }
            }
        }

        #region Event Handlers

        // Initialize / Shutdown
        private void btnSignIn_Click(object sender, EventArgs e)
        {
            // The saved signedIn flag decides whether Form1_Load signs in automatically on the
            // next start.
            if (!My.MySettings.Default.signedIn)
            {
                Interaction.MsgBox("A browser window will open. Please sign into your Google account and allow permissions for DorleZa to upload files. Return to this app once finished.", MsgBoxStyle.OkOnly);
            }

            // Initialize Google Drive OAuth Client
            InitializeOAuth();

            if (driveService is null) { return; }

            btnSignIn.Hide();
            btnSignOut.Show();

            if (!My.MySettings.Default.signedIn)
            {
                My.MySettings.Default.signedIn = true;
                My.MySettings.Default.Save();
            }

            // Check if google drive is initialized, then proceed for automatic setup
            DriveIsInitialized();
            CreateToolCamFolder();
            ListView1.Enabled = true;
            ListToolCamFiles();
        }
        private void btnSignOut_Click(object sender, EventArgs e)
        {
            try
            {
                // Delete the stored token folder
                string folderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ToolCam");
                // Removing the whole ToolCam folder deletes the stored token, so the next sign-in
                // opens the browser again.
                My.MyProject.Computer.FileSystem.DeleteDirectory(folderPath, FileIO.DeleteDirectoryOption.DeleteAllContents);
                driveService = null;

                Interaction.MsgBox("User signed out!", MsgBoxStyle.OkOnly);
                btnSignOut.Hide();
                btnSignIn.Show();
                lblProfile.Text = "Not Signed In";

                // Clear the list of files
                ListView1.Items.Clear();
                ListView1.Enabled = false;

                if (My.MySettings.Default.signedIn)
                {
                    My.MySettings.Default.signedIn = false;
                    My.MySettings.Default.Save();
                }

            }
            catch (Exception ex)
            {
                Interaction.MsgBox("Failed to sign out", MsgBoxStyle.OkOnly);
            }
        }

        // Main UI Load
        private void Form1_Load(object sender, EventArgs e)
        {
            // With a stored token, InitializeOAuth completes without showing the browser.
            if (My.MySettings.Default.signedIn)
            {
                // Initialize Google Drive OAuth Client
                InitializeOAuth();

                if (driveService is object)
                {
                    btnSignIn.Hide();
                    btnSignOut.Show();
                }

                // Check if google drive is initialized, then proceed for automatic setup
                DriveIsInitialized();
                CreateToolCamFolder();
                ListView1.Enabled = true;
                ListToolCamFiles();
            }

            // Get the command-line arguments
            string[] commandArgs = Environment.GetCommandLineArgs();

            // Check if a file argument is passed (commandArgs[0] is the program itself)
            if (commandArgs.Length > 1)
            {
                // Only the first argument is used. Any further paths are ignored.
                string fileToShare = commandArgs[1];

                // Check if the file exists
                if (My.MyProject.Computer.FileSystem.FileExists(fileToShare))
                {
                    txtFilePath.Text = fileToShare;
                    txtFilePath.Focus();
                    // Upload and share
                    Interaction.MsgBox("One moment while the file is uploaded...", MsgBoxStyle.OkOnly);
                    // Calling btnUpload_Click directly applies the same existence check and
                    // busy check.
                    btnUpload_Click(btnUpload, EventArgs.Empty);
                    // RunWorkerAsync returns at once, and RunWorkerCompleted runs later on the UI
                    // thread, so setting the flag after the click still happens before completion
                    // is handled.
                    directUpload = true;
                }
                else
                {
                    Interaction.MsgBox("The file is invalid or you have no permissions to upload it.", MsgBoxStyle.OkOnly);
                }
            }
        }

        // Refresh Files
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            ListToolCamFiles();
        }

        #region Context Menu Actions 

        // Click the Copy Share Link button to copy the shareURL to the clipboard

        private void copyURL()
        {
            // Check if an item is selected
            if (ListView1.SelectedItems.Count > 0)
            {
                // Retrieve the Google Drive file ID stored in the Tag property of the selected item
                string fileId = Conversions.ToString(ListView1.SelectedItems[0].Tag);

                // copy the URL
                Clipboard.SetText(Conversions.ToString(GetShareUrl(fileId)));

                Interaction.MsgBox("Share link copied to clipboard!", MsgBoxStyle.OkOnly);
            }
            else
            {
                Interaction.MsgBox("No file selected", MsgBoxStyle.OkOnly);
            }
        }

        // Launch the email form

        private void launchEmailSender()
        {
            // Check if an item is selected
            if (ListView1.SelectedItems.Count > 0)
            {
                // Retrieve the Google Drive file ID stored in the Tag property of the selected item
                string fileId = Conversions.ToString(ListView1.SelectedItems[0].Tag);

                // get the URL
                string urlToSend = Conversions.ToString(GetShareUrl(fileId));

                // load the form with share URL
                var sendForm = new sendEmail() { shareURL = urlToSend, fullname = fullname };
                sendForm.ShowDialog();
            }
            else
            {
                Interaction.MsgBox("No file selected", MsgBoxStyle.OkOnly);
            }
        }

        // Delete the selected file

        private void deleteSelectedFile()
        {
            // Check if an item is selected
            if (ListView1.SelectedItems.Count > 0)
            {
                // Confirm deletion with the user
                var result = Interaction.MsgBox("Are you sure you want to permanently delete this file?", MsgBoxStyle.YesNoCancel);
                // Cancel and No both leave the file untouched.
                switch (result)
                {
                    case MsgBoxResult.Cancel:
                        {
                            break;
                        }
                    case MsgBoxResult.No:
                        {
                            break;
                        }
                    case MsgBoxResult.Yes:
                        {
                            // Only the first selected item matters, since the list does not allow
                            // multi-select.
                            DeleteFile(Conversions.ToString(ListView1.SelectedItems[0].Tag));
                            ListToolCamFiles();
                            break;
                        }
                }
            }
            else
            {
                Interaction.MsgBox("No file selected", MsgBoxStyle.OkOnly);
            }
        }

        // Get Storage Info

        private void getStorageInfo()
        {
            Interaction.MsgBox(GetDriveStorageInfo(), MsgBoxStyle.OkOnly);
        }


        #endregion

        #region User Actions

        // Copy the Share URL
        private void btnCopyURL_Click(object sender, EventArgs e)
        {
            copyURL();
        }

        // Send an email
        private void btnSendEmail_Click(object sender, EventArgs e)
        {
            launchEmailSender();
        }

        // Delete Selected File
        private void btnDeleteFile_Click(object sender, EventArgs e)
        {
            deleteSelectedFile();
        }

        // Context Actions
        private void CopyShareURLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            copyURL();
        }

        private void SendFileViaEmailToolStripMenuItem_Click(object sender, EventArgs e)
        {
            launchEmailSender();
        }

        private void DeleteSelectedFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            deleteSelectedFile();
        }

        // Browse for a file
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            OpenFileDialog1.ShowDialog();
            string selectedFile = OpenFileDialog1.FileName;
            // FileName keeps its previous value when the dialog is cancelled, so an earlier choice
            // can be written again. It is empty only if no file was ever chosen.
            if (Operators.CompareString(selectedFile, "", false) != 0)
            {
                txtFilePath.Text = selectedFile;
                txtFilePath.Focus();
            }
        }

        // Upload a file
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (My.MyProject.Computer.FileSystem.FileExists(txtFilePath.Text))
            {
                UploadFile(txtFilePath.Text);
            }
            else
            {
                Interaction.MsgBox("File does not exist", MsgBoxStyle.OkOnly);
            }
        }

        // Get Storage Info

        private void btnGetStorageInfo_Click(object sender, EventArgs e)
        {
            getStorageInfo();
        }

        #endregion

        #region File DragNDrop

        private void txtFilePath_DragEnter(object sender, DragEventArgs e)
        {
            // Only file drops are accepted. Anything else shows the no-drop cursor.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Allow the drag operation
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        private void txtFilePath_DragDrop(object sender, DragEventArgs e)
        {
            // Retrieve the dragged file(s)
            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

            // Check if any files were dragged
            if (files.Length > 0)
            {
                // Set the text box to the path of the dragged file
                txtFilePath.Text = files[0];
                // When several files are dropped, only the first is kept.
                txtFilePath.Focus();
            }
        }
        #endregion

        #endregion
    }
}
