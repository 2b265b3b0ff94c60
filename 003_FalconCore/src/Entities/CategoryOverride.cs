/*
 * Replaces the name and weight of one activity category, the one given to the constructor, when
 * PerformOverride receives that category.
 */
using System;
using Falcon.Core.Entities.Activity;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    public class CategoryOverride: ICategoryOverride
    {
        private readonly ActivityCategory _categoryToOverride;

        public CategoryOverride(ActivityCategory categoryToOverride)
        {
            _categoryToOverride = categoryToOverride;
        }
        public string Name { get; set; }
        public Int32? Weight { get; set; }

        public void PerformOverride(ActivityCategory activityCategory)
        {
            // Any category that differs by != is left untouched.
            if (activityCategory != _categoryToOverride) return;

            // A null or empty Name keeps the existing name; Weight is applied only when it has a
            // value.
            if (!string.IsNullOrEmpty(Name))
            {
                activityCategory.Name = Name;
            }
            if (Weight.HasValue)
            {
                activityCategory.Weight = Weight.Value;
            }
        }
    }
}
