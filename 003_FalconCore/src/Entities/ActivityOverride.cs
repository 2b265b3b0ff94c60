/*
 * Holds optional replacement values for one activity type and applies them to a matching activity.
 * Only an exact runtime match with T is changed. Each value is copied only when it is set, so
 * unset values leave the activity's own values in place.
 */
using System;
using Falcon.Core.Activities;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public class ActivityOverride<T>: IActivityOverride where T : IActivity
    {
        public ActivityCategory Category { get; set; }
        public string Name { get; set; }
        public int? Weight { get; set; }
        public Boolean? DisplayInToolBox { get; set; }
        public Boolean? Hide { get; set; }
        public ActivityDisplayType? DisplayType { get; set; }
        public Type ParentActivity { get; set; }

        public void PerformOverride(IActivity activity)
        {
            // This is an exact type comparison, so an instance of a subclass of T is left
            // untouched.
            if (activity.GetType() != typeof(T)) return;

            if (Category != null)
            {
                activity.Category = Category;
            }

            // A null or empty Name keeps the activity's current name.
            if (!string.IsNullOrEmpty(Name))
            {
                activity.Name = Name;
            }
            if(Weight.HasValue)
            {
                activity.Weight = Weight.Value;
            }
            // Hide can only hide: false or null keeps the current security resource, while true
            // replaces it with the unattainable resource.
            if (Hide.HasValue && Hide.Value)
            {
                activity.SecurityResource = AbstractSecurityResource.Common.UnatainableSecurityResource;
            }
            if (DisplayInToolBox.HasValue)
            {
                activity.DisplayInToolBox = DisplayInToolBox.Value;
            }
            if(DisplayType.HasValue)
            {
                activity.DisplayType = DisplayType.Value;
            }
            if(ParentActivity != null)
            {
                activity.ParentActivity = ParentActivity;
            }
        }
    }
}
