using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Falcon.Core.Entities;
using Falcon.Core.Entities.Settings;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;

namespace Falcon.Windows.Controls.Views
{
    /// <summary>
    /// The user's settings, a tab per category; each item reads its value from the settings as the
    /// screen loads, and the presenter writes them back on OK.
    /// </summary>
    public class UserOptionsView : UserControl, IUserOptionsView
    {
        private readonly IUserSettingManager _userSettings;
        private SettingsPages CategoriesTC;

        public UserOptionsView(IUserSettingManager userSettings)
        {
            _userSettings = userSettings;
            InitializeComponent();
            ControlExtensions.ApplyFontSettings(this, userSettings.Settings.SurfaceOptions);
        }

        public List<UserSettingCategoryDisplay> Categories { get; set; }

        public void LoadScreen()
        {
            foreach (var item in Categories.SelectMany(x => x.Items))
                item.ReadValue(_userSettings);
            CategoriesTC.Load(Categories.Select(x => new KeyValuePair<string, IEnumerable<object>>(x.Category.Name, x.Items.Select(i => i.Instnace))), UnitOfMeasure.GetUnit(_userSettings.Settings.Units.LinearUnitOfMeasureId));
        }

        public void SelectCategory(SettingsCategory category)
        {
            CategoriesTC.Select(category.Name);
        }

        private void InitializeComponent()
        {
            this.CategoriesTC = new SettingsPages();
            this.SuspendLayout();
            this.CategoriesTC.Name = "CategoriesTC";
            this.CategoriesTC.Dock = DockStyle.Fill;
            this.Name = "UserOptionsView";
            this.Size = new System.Drawing.Size(550, 335);
            this.Controls.Add(this.CategoriesTC);
            this.ResumeLayout(false);
        }
    }
}
