using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Windows.Controls.Presenters;
using Entity = devDept.Eyeshot.Entities.Entity;
using colorMethodType = devDept.Eyeshot.Entities.colorMethodType;
using Menu = Falcon.Core.Entities.Activity.Menu;
using MenuItem = Falcon.Core.Entities.Activity.MenuItem;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The main window: menus and tool bar built from the activities, the drawing surface showing the
    /// current page, a side bar with the running operation's details, and a status bar. Selections made
    /// on the drawing are passed on as CAD selections of the page's own entities.
    /// </summary>
    public class MainForm : Form, IMainView
    {
        private readonly IManageCurrentPage _currentPage;
        private readonly IJobHistoryProvider _history;
        private readonly IUserSettingManager _userSettings;
        private readonly IProvideWhiteLabeling _whiteLabeling;
        private readonly Dictionary<Entity, CADEntity> _drawn = new Dictionary<Entity, CADEntity>();
        private ApplicationDisplayAttributes _displayAttributes;
        private StatusAttributes _statusAttributes;
        private IFullScreenUserOperation _fullScreenOperation;
        private IFullScreenUserOperation _replacedOperation;
        private FullScreenOperationHoster _hoster;
        private IUserOperationDetails _details;
        private bool _exiting;

        private MenuStrip MainMenu;
        private ToolStrip MainToolBar;
        private ToolStripButton UndoPB;
        private ToolStripButton RedoPB;
        private ToolStripDropDownButton PagesPB;
        private StatusStrip MainStatus;
        private ToolStripStatusLabel StatusST;
        private ToolStripStatusLabel JobST;
        private ToolStripStatusLabel ModeST;
        private ToolStripStatusLabel LaserST;
        private ToolStripStatusLabel TrialST;
        private ToolStripDropDownButton UpdatePB;
        private Panel SideBarPanel;
        private Label InstructionsST;
        private Panel DetailsPL;
        private Panel SurfacePanel;
        private DrawingSurface Surface;

        public MainForm(IManageCurrentPage currentPage, IJobHistoryProvider history, IUserSettingManager userSettings, IProvideWhiteLabeling whiteLabeling)
        {
            _currentPage = currentPage;
            _history = history;
            _userSettings = userSettings;
            _whiteLabeling = whiteLabeling;
            InitializeComponent();
            Name = "MainForm";
            if (_whiteLabeling != null)
            {
                Text = _whiteLabeling.ApplicationTitle;
                Icon = _whiteLabeling.ApplicationIcon;
            }

            DomainEvents.Register<CurrentPageChanged>(e => RefreshViewport());
            DomainEvents.Register<SelectedPageChanged>(e => RefreshViewport());
            DomainEvents.Register<JobDataSet>(e => RefreshViewport());
            DomainEvents.Register<HistoryApplied>(e => RefreshViewport());
            DomainEvents.Register<PageNamesChanged>(e => RefreshPages());
            DomainEvents.Register<EyeshotEntitySelected>(OnEyeshotEntitySelected);
            DomainEvents.Register<EyeshotEntitiesSelected>(OnEyeshotEntitiesSelected);
            DomainEvents.Register<UpdateChoiceControl>(OnUpdateChoiceControl);
            DomainEvents.Register<UpdateLinearMeasurementValue>(OnUpdateLinearMeasurementValue);
        }

        public DrawingSurface DrawingSurface => Surface;

        public IFullScreenUserOperation FullScreenOperation => _fullScreenOperation;

        public IUserOperationDetails OperationDetails => _details;

        /// <summary>
        /// The program ends (File, Exit has asked already).
        /// </summary>
        public void Exit()
        {
            _exiting = true;
            if (!IsDisposed) Close();
        }

        public ApplicationDisplayAttributes DisplayAttributes
        {
            get { return _displayAttributes; }
            set
            {
                if (_displayAttributes != null) _displayAttributes.PropertyChanged -= OnAttributesChanged;
                _displayAttributes = value;
                if (_displayAttributes != null) _displayAttributes.PropertyChanged += OnAttributesChanged;
                ShowAttributes();
            }
        }

        public StatusAttributes StatusAttributes
        {
            get { return _statusAttributes; }
            set
            {
                if (_statusAttributes != null) _statusAttributes.PropertyChanged -= OnAttributesChanged;
                _statusAttributes = value;
                if (_statusAttributes != null) _statusAttributes.PropertyChanged += OnAttributesChanged;
                ShowAttributes();
            }
        }

        private void OnAttributesChanged(object sender, EventArgs e)
        {
            if (IsDisposed) return;
            if (InvokeRequired) BeginInvoke((Action)ShowAttributes);
            else ShowAttributes();
        }

        private void ShowAttributes()
        {
            if (_displayAttributes != null)
            {
                JobST.Text = "Job: " + _displayAttributes.JobName;
                ModeST.Text = _displayAttributes.ModeAndColor;
                ModeST.ForeColor = _displayAttributes.ColorForModeAndColor;
                LaserST.Text = _displayAttributes.LaserConnection;
                TrialST.Text = _displayAttributes.TrialInformation;
                if (_whiteLabeling != null)
                    Text = string.Format("{0} {1} - {2}", _whiteLabeling.ApplicationTitle, _displayAttributes.VersionNumber, _displayAttributes.JobName);
            }
            if (_statusAttributes != null)
                StatusST.Text = _statusAttributes.Status;
        }

        /// <summary>
        /// One top menu per category; children of an activity become a sub menu. Each item is shown
        /// and enabled as its activity decides when its menu opens.
        /// </summary>
        public IEnumerable<Menu> Menus
        {
            set
            {
                MainMenu.Items.Clear();
                MainToolBar.Items.Clear();
                MainToolBar.Items.Add(UndoPB);
                MainToolBar.Items.Add(RedoPB);
                MainToolBar.Items.Add(PagesPB);
                foreach (var menu in value)
                {
                    var top = new ToolStripMenuItem(menu.DisplayName) { Tag = menu };
                    foreach (var item in menu.ChildItems)
                        top.DropDownItems.Add(CreateMenuItem(item));
                    top.DropDownOpening += OnMenuOpening;
                    MainMenu.Items.Add(top);
                    foreach (var item in menu.ChildItems.Where(x => x.DisplayInToolBox))
                    {
                        var button = new ToolStripButton(item.Name.Trim()) { Tag = item };
                        button.Click += (s, e) => item.PerformAction();
                        MainToolBar.Items.Add(button);
                    }
                }
            }
        }

        private ToolStripMenuItem CreateMenuItem(MenuItem item)
        {
            var menuItem = new ToolStripMenuItem(item.Name.Trim()) { Tag = item };
            if (item.ChildMenuItems.Count > 0)
            {
                foreach (var child in item.ChildMenuItems)
                    menuItem.DropDownItems.Add(CreateMenuItem(child));
                menuItem.DropDownOpening += OnMenuOpening;
            }
            else
            {
                menuItem.Click += (s, e) => item.PerformAction();
            }
            return menuItem;
        }

        private static void OnMenuOpening(object sender, EventArgs e)
        {
            foreach (var menuItem in ((ToolStripMenuItem)sender).DropDownItems.OfType<ToolStripMenuItem>())
            {
                var item = menuItem.Tag as MenuItem;
                if (item == null) continue;
                menuItem.Visible = item.ShowMenuItem();
                menuItem.Enabled = item.EnableMenuItem();
            }
        }

        /// <summary>
        /// Finds a menu entry by its path of names, e.g. "File", "Export", "DXF"; null if it is not there.
        /// </summary>
        public ToolStripMenuItem FindMenuItem(params string[] path)
        {
            ToolStripItemCollection items = MainMenu.Items;
            ToolStripMenuItem found = null;
            foreach (var name in path)
            {
                found = items.OfType<ToolStripMenuItem>().FirstOrDefault(x => x.Text.Trim() == name);
                if (found == null) return null;
                items = found.DropDownItems;
            }
            return found;
        }

        public void ClearOperationSideBar()
        {
            SetDetails(null);
            SideBarPanel.Visible = false;
        }

        /// <summary>
        /// Lists the details as the settings pages list settings, then hands the side bar's controls
        /// to the operation (which relabels and refills them).
        /// </summary>
        public void SetOperationSideBar(IUserOperationDetails details)
        {
            SetDetails(details);
            InstructionsST.Text = details.Instructions;
            SettingsPages.AddEditors(DetailsPL.Controls, details, 6, new Point(6, 18), SideBarPanel.Width - 30, UnitOfMeasure.GetUnit(_userSettings.Settings.Units.LinearUnitOfMeasureId));
            SideBarPanel.Visible = true;
            DomainEvents.Raise(new UserControlPanel(DetailsPL.Controls));
        }

        private void SetDetails(IUserOperationDetails details)
        {
            if (_details != null) _details.RefreshDetails -= OnRefreshDetails;
            if (_details is INotifyPropertyChanged) ((INotifyPropertyChanged)_details).PropertyChanged -= OnRefreshDetails;
            var old = DetailsPL.Controls.Cast<Control>().ToList();
            DetailsPL.Controls.Clear();
            old.ForEach(x => x.Dispose());
            _details = details;
            if (_details != null) _details.RefreshDetails += OnRefreshDetails;
            if (_details is INotifyPropertyChanged) ((INotifyPropertyChanged)_details).PropertyChanged += OnRefreshDetails;
        }

        private void OnRefreshDetails(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke((EventHandler)OnRefreshDetails, sender, e);
                return;
            }
            if (_details == null) return;
            InstructionsST.Text = _details.Instructions;
            SettingsPages.ShowValues(DetailsPL, _details);
        }

        /// <summary>
        /// The operation names a choice by its label: the label may be renamed, the choices replaced.
        /// </summary>
        private static void OnUpdateChoiceControl(UpdateChoiceControl args)
        {
            var label = args.Controls?.OfType<Label>().FirstOrDefault(x => x.Text == args.CurrentLabel);
            var combo = label?.Tag as ComboBox;
            if (combo == null) return;
            if (args.NewLabel != null) label.Text = args.NewLabel;
            SettingsPages.ShowChoices(combo, args.NewList, args.NewSelected);
        }

        /// <summary>
        /// Relabels the typed distance; a disabled one does not apply.
        /// </summary>
        private static void OnUpdateLinearMeasurementValue(UpdateLinearMeasurementValue args)
        {
            var label = args.Controls?.OfType<Label>().FirstOrDefault(x => ((x.Tag as Control)?.Tag as PropertyInfo)?.PropertyType == typeof(LinearMeasurementValue));
            if (label == null) return;
            label.Text = args.NewLabel;
            ((Control)label.Tag).Enabled = !args.Disable;
        }

        public void SetFullScreenOperation(IFullScreenUserOperation currentOperation)
        {
            if (_fullScreenOperation != null) _replacedOperation = _fullScreenOperation;
            RemoveHoster();
            _fullScreenOperation = currentOperation;
            _hoster = new FullScreenOperationHoster(_userSettings) { Dock = DockStyle.Fill };
            _hoster.SetContent(currentOperation.GetView(), currentOperation.ShowOkCancel, currentOperation.FinishedCallback);
            SurfacePanel.Controls.Add(_hoster);
            _hoster.BringToFront();
        }

        /// <summary>
        /// An operation that asked to keep the screen (it started another one as it finished) leaves the
        /// newer operation in place.
        /// </summary>
        public void ClearFullScreenOperation()
        {
            if (_replacedOperation != null && _replacedOperation.SkipClearScreen)
            {
                _replacedOperation.SkipClearScreen = false;
                _replacedOperation = null;
                return;
            }
            _replacedOperation = null;
            _fullScreenOperation = null;
            RemoveHoster();
        }

        private void RemoveHoster()
        {
            if (_hoster == null) return;
            SurfacePanel.Controls.Remove(_hoster);
            _hoster = null;
        }

        public void ApplyUserSettings(UserSettings settings)
        {
            if (settings == null) return;
            Surface.ApplyUserSettings(settings);
            RefreshViewport();
        }

        public void SetView(ViewType viewType)
        {
            Surface.SetView(viewType);
        }

        public void ShowAvailableUpdate(string updateVersionNumber)
        {
            OfferUpdate(string.Format("Version {0} is available.", updateVersionNumber), "Download Update", () => DomainEvents.Raise(new PerformUpdateArgs()));
        }

        public void ShowInstallUpdate(string argsUpdateVersionNumber)
        {
            OfferUpdate(string.Format("Version {0} is ready to install.", argsUpdateVersionNumber), "Install and Restart", () => DomainEvents.Raise(new PerformUpdateInstallArgs()));
        }

        /// <summary>
        /// The update button of the status bar (the check runs on its own thread) offers the next
        /// step, or to skip this version.
        /// </summary>
        private void OfferUpdate(string text, string step, Action perform)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => OfferUpdate(text, step, perform)));
                return;
            }
            UpdatePB.Text = text;
            UpdatePB.DropDownItems.Clear();
            UpdatePB.DropDownItems.Add(step, null, (s, e) => { UpdatePB.Visible = false; perform(); });
            UpdatePB.DropDownItems.Add("Skip This Version", null, (s, e) => { UpdatePB.Visible = false; DomainEvents.Raise(new SkipUpdateArgs()); });
            UpdatePB.Visible = true;
        }

        public void LockRoationOnPlane()
        {
            Surface.ViewPort.ActionMode = devDept.Eyeshot.actionType.None;
        }

        public void RotateToPlane()
        {
            Surface.SetView(ViewType.Top);
        }

        /// <summary>
        /// The page selector shows the current page and lists the job's pages.
        /// </summary>
        private void RefreshPages()
        {
            var job = _currentPage.GetJobData();
            PagesPB.DropDownItems.Clear();
            PagesPB.Text = "Page";
            foreach (var page in job == null || job.Pages == null ? new List<JobPage>() : job.Pages)
            {
                var item = new ToolStripMenuItem(page.Name ?? page.Id) { Tag = page.Id, Checked = page.Id == job.CurrentPageId };
                item.Click += PageItem_Click;
                PagesPB.DropDownItems.Add(item);
                if (item.Checked) PagesPB.Text = item.Text;
            }
        }

        /// <summary>
        /// A page picked in the selector becomes the current page.
        /// </summary>
        private void PageItem_Click(object sender, EventArgs e)
        {
            var job = _currentPage.GetJobData();
            var id = (string)((ToolStripItem)sender).Tag;
            if (id == job.CurrentPageId) return;
            job.CurrentPageId = id;
            DomainEvents.Raise(new SelectedPageChanged());
        }

        /// <summary>
        /// Draws the current page: its entities, then the temporary ones, each in its layer's colour.
        /// </summary>
        public void RefreshViewport()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)RefreshViewport);
                return;
            }
            RefreshPages();
            var viewport = Surface.ViewPort;
            viewport.Entities.Clear();
            _drawn.Clear();
            var job = _currentPage.GetJobData();
            if (job == null || job.CurrentPage == null)
            {
                viewport.Invalidate();
                return;
            }
            var layers = job.Layers ?? new List<CADLayer>();
            foreach (var cadEntity in _currentPage.GetEntities().Concat(_currentPage.GetTemporaryEntities()))
            {
                Entity entity;
                try
                {
                    entity = cadEntity.ToEyeshotEntity();
                }
                catch (Exception)
                {
                    continue;
                }
                var layer = layers.FirstOrDefault(x => x.Id == cadEntity.LayerId);
                if (layer != null && !layer.Visible) continue;
                entity.ColorMethod = colorMethodType.byEntity;
                var color = layer == null ? null : CADColors.Instance.FindByCode(layer.DXFColorCode);
                entity.Color = color == null ? Color.Black : color.DisplayColor;
                if (cadEntity is CADPoint || cadEntity is SelectedSnapPoint) entity.Color = Color.Red;
                viewport.Entities.Add(entity);
                _drawn[entity] = cadEntity;
            }
            viewport.Invalidate();
        }

        public void ZoomFit()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)ZoomFit);
                return;
            }
            RefreshViewport();
            Surface.ViewPort.ZoomFit();
        }

        public void RefreshUndoRedo()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)RefreshUndoRedo);
                return;
            }
            UndoPB.Enabled = !_history.ReachedBegining();
            RedoPB.Enabled = !_history.ReachedEnd();
            RefreshViewport();
        }

        private void OnEyeshotEntitySelected(EyeshotEntitySelected args)
        {
            CADEntity cadEntity;
            if (!_drawn.TryGetValue(args.Entity, out cadEntity)) return;
            var closest = args.ClosestPoint == null ? null : args.ClosestPoint.ToCADPoint();
            var exact = args.ClosestMousePoint == null ? closest : args.ClosestMousePoint.ToCADPoint();
            DomainEvents.Raise(new CADEntitySelected(cadEntity, closest ?? cadEntity.GetPoints().FirstOrDefault(), exact ?? cadEntity.GetPoints().FirstOrDefault()));
        }

        private void OnEyeshotEntitiesSelected(EyeshotEntitiesSelected args)
        {
            var entities = args.Entities.Where(_drawn.ContainsKey).Select(x => _drawn[x]).ToList();
            if (entities.Count > 0) DomainEvents.Raise(new CADEntitiesSelected(entities));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            RefreshUndoRedo();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            DomainEvents.Raise(new MainViewLoaded());
        }

        /// <summary>
        /// Closing the window asks the same question as File, Exit.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing && !_exiting)
            {
                var canClose = new CanCloseApplication();
                DomainEvents.Raise(canClose);
                e.Cancel = !canClose.CanClose;
            }
            base.OnFormClosing(e);
        }

        private void InitializeComponent()
        {
            this.MainMenu = new MenuStrip();
            this.MainToolBar = new ToolStrip();
            this.UndoPB = new ToolStripButton("Undo");
            this.RedoPB = new ToolStripButton("Redo");
            this.PagesPB = new ToolStripDropDownButton("Page");
            this.MainStatus = new StatusStrip();
            this.StatusST = new ToolStripStatusLabel();
            this.JobST = new ToolStripStatusLabel();
            this.ModeST = new ToolStripStatusLabel();
            this.LaserST = new ToolStripStatusLabel();
            this.TrialST = new ToolStripStatusLabel();
            this.UpdatePB = new ToolStripDropDownButton();
            this.SideBarPanel = new Panel();
            this.InstructionsST = new Label();
            this.DetailsPL = new Panel();
            this.SurfacePanel = new Panel();
            this.Surface = new DrawingSurface();
            this.SuspendLayout();

            this.MainMenu.Name = "MainMenu";
            this.MainMenu.Dock = DockStyle.Top;

            this.MainToolBar.Name = "MainToolBar";
            this.MainToolBar.Dock = DockStyle.Top;
            this.UndoPB.Name = "UndoPB";
            this.UndoPB.Click += (s, e) => { _history.Undo(); };
            this.RedoPB.Name = "RedoPB";
            this.RedoPB.Click += (s, e) => { _history.Redo(); };
            this.PagesPB.Name = "PagesPB";
            this.MainToolBar.Items.AddRange(new ToolStripItem[] { this.UndoPB, this.RedoPB, this.PagesPB });

            this.MainStatus.Name = "MainStatus";
            this.StatusST.Name = "StatusST";
            this.JobST.Name = "JobST";
            this.ModeST.Name = "ModeST";
            this.LaserST.Name = "LaserST";
            this.TrialST.Name = "TrialST";
            this.StatusST.Spring = true;
            this.StatusST.TextAlign = ContentAlignment.MiddleLeft;
            this.UpdatePB.Name = "UpdatePB";
            this.UpdatePB.Visible = false;
            this.MainStatus.Items.AddRange(new ToolStripItem[] { this.StatusST, this.JobST, this.ModeST, this.LaserST, this.TrialST, this.UpdatePB });

            this.SideBarPanel.Name = "SideBarPanel";
            this.SideBarPanel.Dock = DockStyle.Right;
            this.SideBarPanel.Width = 260;
            this.SideBarPanel.Visible = false;
            this.InstructionsST.Name = "InstructionsST";
            this.InstructionsST.Dock = DockStyle.Top;
            this.InstructionsST.Height = 80;
            this.InstructionsST.Padding = new Padding(4);
            this.DetailsPL.Name = "DetailsPL";
            this.DetailsPL.Dock = DockStyle.Fill;
            this.DetailsPL.AutoScroll = true;
            this.SideBarPanel.Controls.Add(this.DetailsPL);
            this.SideBarPanel.Controls.Add(this.InstructionsST);

            this.SurfacePanel.Name = "SurfacePanel";
            this.SurfacePanel.Dock = DockStyle.Fill;
            this.Surface.Name = "Surface";
            this.Surface.Dock = DockStyle.Fill;
            this.SurfacePanel.Controls.Add(this.Surface);

            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1100, 750);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Controls.Add(this.SurfacePanel);
            this.Controls.Add(this.SideBarPanel);
            this.Controls.Add(this.MainToolBar);
            this.Controls.Add(this.MainMenu);
            this.Controls.Add(this.MainStatus);
            this.MainMenuStrip = this.MainMenu;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
