using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The job's details, a tab per category; each item reads its value from the job as the screen
    /// loads, and the presenter writes them back on OK.
    /// </summary>
    public class JobDetailsView : UserControl, IJobDetailsView
    {
        private readonly IProvideJobData _jobData;
        private readonly IUserSettingManager _userSettings;
        private SettingsPages CategoriesTC;

        public JobDetailsView(IProvideJobData jobData, IUserSettingManager userSettings)
        {
            _jobData = jobData;
            _userSettings = userSettings;
            InitializeComponent();
            ControlExtensions.ApplyFontSettings(this, userSettings.Settings.SurfaceOptions);
        }

        public List<JobDetailsCategoryDisplay> Categories { get; set; }

        public void LoadScreen()
        {
            foreach (var item in Categories.SelectMany(x => x.Items))
                item.ReadValue(_jobData);
            CategoriesTC.Load(Categories.Select(x => new KeyValuePair<string, IEnumerable<object>>(x.Category.Name, x.Items.Select(i => i.Instance))), UnitOfMeasure.GetUnit(_userSettings.Settings.Units.LinearUnitOfMeasureId));
        }

        private void InitializeComponent()
        {
            this.CategoriesTC = new SettingsPages();
            this.SuspendLayout();
            this.CategoriesTC.Name = "CategoriesTC";
            this.CategoriesTC.Dock = DockStyle.Fill;
            this.Name = "JobDetailsView";
            this.Size = new System.Drawing.Size(550, 335);
            this.Controls.Add(this.CategoriesTC);
            this.ResumeLayout(false);
        }
    }
}
