/*
 * Shows one operation's control full screen above a bar that holds either a lone Close button or
 * OK and Cancel. SetContent stores the control and a finished callback. Each button reports back
 * by calling that callback with true or false and then raising FullScreenUserOperationChanged with
 * null.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Falcon.Core;
using Falcon.Core.Annotations;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Windows.Controls.Views
{
    public class FullScreenOperationHoster : UserControl
    {
        private UserControl _contentControl;
        private Action<bool> _finished;
        private Panel BottomPanel;
        private Button ClosePB;
        private Panel ContentPanel;
        private Button CancelPB;
        private Button OKPB;
        private IContainer components = null;

        public FullScreenOperationHoster(IUserSettingManager userSettings)
        {
            this.InitializeComponent();
            ControlExtensions.ApplyFontSettings(this, userSettings.Settings.SurfaceOptions);
        }

        /// <summary>
        /// Content must be a UserControl or the cast throws. Close and Cancel sit at the same
        /// position, so only one of them is left visible.
        /// </summary>
        public void SetContent(object content, bool showOkCancel, [NotNull] Action<bool> finished)
        {
            _finished = finished;
            _contentControl = ((UserControl) content);
            ContentPanel.Controls.Add(_contentControl);
            _contentControl.Dock = DockStyle.Fill;
            if (showOkCancel)
            {
                ClosePB.Visible = false;
            }
            else
            {
                OKPB.Visible = false;
                CancelPB.Visible = false;
            }
        }

        private void ClosePB_Click(object sender, EventArgs e)
        {
            // Close assumes SetContent has run. It disposes the hosted control before reporting
            // success, whereas OK and Cancel leave it undisposed.
            this._contentControl.Dispose();
            this._contentControl = null;
            this.CallFinished(true);
            DomainEvents.Raise(new FullScreenUserOperationChanged(null));
        }

        private void OKPB_Click(object sender, EventArgs e)
        {
            // The callback is the operation's own, so an operation that validates keeps its screen
            // open when it refuses.
            if ((_finished?.Target as IValidateFullView)?.ValidateView() == false) return;
            // Reached when validation passes or when the callback's target does not validate.
            this.CallFinished(true);
            DomainEvents.Raise(new FullScreenUserOperationChanged(null));
        }

        private void CallFinished(bool success)
        {
            // Before SetContent there is no callback, so the buttons only raise the event.
            if (_finished == null) return;
            _finished(success);
        }

        private void CancelPB_Click(object sender, EventArgs e)
        {
            // Cancel reports false and skips validation.
            this.CallFinished(false);
            DomainEvents.Raise(new FullScreenUserOperationChanged(null));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.BottomPanel = new Panel();
            this.ClosePB = new Button();
            this.ContentPanel = new Panel();
            this.CancelPB = new Button();
            this.OKPB = new Button();
            this.BottomPanel.SuspendLayout();
            this.SuspendLayout();

            this.BottomPanel.Name = "BottomPanel";
            this.BottomPanel.Controls.Add(this.CancelPB);
            this.BottomPanel.Controls.Add(this.OKPB);
            this.BottomPanel.Controls.Add(this.ClosePB);
            this.BottomPanel.Dock = DockStyle.Bottom;
            this.BottomPanel.Location = new Point(0, 305);
            this.BottomPanel.Size = new Size(550, 30);
            this.BottomPanel.TabIndex = 0;

            this.ClosePB.Name = "ClosePB";
            this.ClosePB.Text = "Close";
            this.ClosePB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ClosePB.Location = new Point(472, 3);
            this.ClosePB.Size = new Size(75, 23);
            this.ClosePB.TabIndex = 0;
            this.ClosePB.UseVisualStyleBackColor = true;
            this.ClosePB.Click += this.ClosePB_Click;

            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Dock = DockStyle.Fill;
            this.ContentPanel.Location = new Point(0, 0);
            this.ContentPanel.Size = new Size(550, 305);
            this.ContentPanel.TabIndex = 1;

            this.CancelPB.Name = "CancelPB";
            this.CancelPB.Text = "Cancel";
            this.CancelPB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.CancelPB.Location = new Point(472, 3);
            this.CancelPB.Size = new Size(75, 23);
            this.CancelPB.TabIndex = 13;
            this.CancelPB.UseVisualStyleBackColor = true;
            this.CancelPB.Click += this.CancelPB_Click;

            this.OKPB.Name = "OKPB";
            this.OKPB.Text = "OK";
            this.OKPB.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.OKPB.Location = new Point(391, 3);
            this.OKPB.Size = new Size(75, 23);
            this.OKPB.TabIndex = 12;
            this.OKPB.UseVisualStyleBackColor = true;
            this.OKPB.Click += this.OKPB_Click;

            this.Name = "FullScreenOperationHoster";
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Size = new Size(550, 335);
            this.Controls.Add(this.ContentPanel);
            this.Controls.Add(this.BottomPanel);
            this.BottomPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
