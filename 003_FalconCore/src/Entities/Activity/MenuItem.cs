/*
 * Wraps an IActivity as a menu entry and builds its submenu tree at construction. Children are the
 * activities whose ParentActivity equals this activity's runtime type, ordered by Weight, with
 * hidden ones left out. Each child builds its own children the same way from the full activity
 * array. PerformAction, ShowMenuItem and EnableMenuItem defer to the activity, and security is
 * checked before it runs.
 */
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Entities.Security;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities.Activity
{
    public class MenuItem
    {
        private readonly IActivity _activity;
        private readonly IProvideSecurity _security;
        private readonly IDisplayUserMessage _userMessage;

        public MenuItem(IActivity activity, IActivity[] activities, IProvideSecurity security, IDisplayUserMessage userMessage)
        {
            _activity = activity;
            _security = security;
            _userMessage = userMessage;

            ChildMenuItems = new List<MenuItem>();
            var children = activities.Where(x => x.ParentActivity == activity.GetType()).OrderBy(x => x.Weight);
            foreach (var childActivity in children)
            {
                // Hidden activities are dropped from the tree here, so their own children are
                // never reached either.
                if (_security.GetAccessLevel(childActivity.SecurityResource) == AccessLevel.Hidden)
                    continue;

                ChildMenuItems.Add(new MenuItem(childActivity, activities, security, userMessage));
            }
        }

        public string Name
        {
            get { return _activity.Name; }
            set { _activity.Name = value; }
        }

        public int Weight
        {
            get { return _activity.Weight; }
        }

        public List<MenuItem> ChildMenuItems { get; set; }

        public bool DisplayInToolBox
        {
            get { return _activity.DisplayInToolBox; }
        }

        public ActivityDisplayType DisplayType
        {
            get { return _activity.DisplayType; }
        }

        public void PerformAction()
        {
            if (_activity == null)
                return;

            var access = _security.GetAccessLevel(_activity.SecurityResource);

            switch (access)
            {
                // Disabled access shows an information message naming the security resource and
                // does not run the activity; every other level, including Hidden, lets Perform
                // run.
                case AccessLevel.Disabled:
                    _userMessage.DisplayMessage(string.Format("Missing Security for {0}", _activity.SecurityResource.Name), DisplayMessageImage.Information, true);
                    return;
            }

            _activity.Perform();
        }

        public bool ShowMenuItem()
        {
            if (_activity == null)
                return true;

            return _activity.ConditionalyShow();
        }

        public bool EnableMenuItem()
        {
            if (_activity == null)
                return true;

            return _activity.ConditionallyEnable();
        }
    }
}
