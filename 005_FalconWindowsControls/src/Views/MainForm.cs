using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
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

        private MenuStrip MainMenu;
        private ToolStrip MainToolBar;
        private ToolStripButton UndoPB;
        private ToolStripButton RedoPB;
        private StatusStrip MainStatus;
        private ToolStripStatusLabel StatusST;
        private ToolStripStatusLabel JobST;
        private ToolStripStatusLabel ModeST;
        private ToolStripStatusLabel LaserST;
        private ToolStripStatusLabel TrialST;
        private Panel SideBarPanel;
        private Label InstructionsST;
        private PropertyGrid DetailsPG;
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
            DomainEvents.Register<EyeshotEntitySelected>(OnEyeshotEntitySelected);
            DomainEvents.Register<EyeshotEntitiesSelected>(OnEyeshotEntitiesSelected);
        }

        public DrawingSurface DrawingSurface => Surface;

        public IFullScreenUserOperation FullScreenOperation => _fullScreenOperation;

        public IUserOperationDetails OperationDetails => _details;

        public void Exit()
        {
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

        public void SetOperationSideBar(IUserOperationDetails details)
        {
            SetDetails(details);
            InstructionsST.Text = details.Instructions;
            DetailsPG.SelectedObject = details;
            SideBarPanel.Visible = true;
        }

        private void SetDetails(IUserOperationDetails details)
        {
            if (_details != null) _details.RefreshDetails -= OnRefreshDetails;
            _details = details;
            if (_details != null) _details.RefreshDetails += OnRefreshDetails;
        }

        private void OnRefreshDetails(object sender, EventArgs e)
        {
            if (_details == null) return;
            InstructionsST.Text = _details.Instructions;
            DetailsPG.Refresh();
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
            StatusST.Text = string.Format("Version {0} is available.", updateVersionNumber);
        }

        public void ShowInstallUpdate(string argsUpdateVersionNumber)
        {
            StatusST.Text = string.Format("Version {0} is ready to install.", argsUpdateVersionNumber);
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
        /// Draws the current page: its entities, then the temporary ones, each in its layer's colour.
        /// </summary>
        public void RefreshViewport()
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)RefreshViewport);
                return;
            }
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
            if (e.CloseReason == CloseReason.UserClosing)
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
            this.MainStatus = new StatusStrip();
            this.StatusST = new ToolStripStatusLabel();
            this.JobST = new ToolStripStatusLabel();
            this.ModeST = new ToolStripStatusLabel();
            this.LaserST = new ToolStripStatusLabel();
            this.TrialST = new ToolStripStatusLabel();
            this.SideBarPanel = new Panel();
            this.InstructionsST = new Label();
            this.DetailsPG = new PropertyGrid();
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
            this.MainToolBar.Items.AddRange(new ToolStripItem[] { this.UndoPB, this.RedoPB });

            this.MainStatus.Name = "MainStatus";
            this.StatusST.Spring = true;
            this.StatusST.TextAlign = ContentAlignment.MiddleLeft;
            this.MainStatus.Items.AddRange(new ToolStripItem[] { this.StatusST, this.JobST, this.ModeST, this.LaserST, this.TrialST });

            this.SideBarPanel.Name = "SideBarPanel";
            this.SideBarPanel.Dock = DockStyle.Right;
            this.SideBarPanel.Width = 260;
            this.SideBarPanel.Visible = false;
            this.InstructionsST.Name = "InstructionsST";
            this.InstructionsST.Dock = DockStyle.Top;
            this.InstructionsST.Height = 80;
            this.InstructionsST.Padding = new Padding(4);
            this.DetailsPG.Name = "DetailsPG";
            this.DetailsPG.Dock = DockStyle.Fill;
            this.DetailsPG.ToolbarVisible = false;
            this.DetailsPG.HelpVisible = false;
            this.SideBarPanel.Controls.Add(this.DetailsPG);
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
