/*
 * Defines named, weighted menu categories, and a Menu that groups MenuItems under one category and
 * takes its display name and weight from that category.
 */
namespace Falcon.Core.Entities.Activity
{
    public class ActivityCategory
    {
        public ActivityCategory(string name, int weight)
        {
            Name = name;
            Weight = weight;
        }

        public string Name { get; set; }
        public int Weight { get; set; }

        /// <summary>
        /// Shared predefined categories: weights step by 100 up to View at 500, with Help at 1000,
        /// and Cad is shown as "Draw".
        /// </summary>
        public class Common
        {
            /// <summary>
            /// Every menu built on one of these shares the same instance, so setting its Name or
            /// Weight changes all of them.
            /// </summary>
            public static ActivityCategory File = new ActivityCategory("File", 100);
            public static ActivityCategory Edit = new ActivityCategory("Edit", 200);
            public static ActivityCategory Cad  = new ActivityCategory("Draw", 300);
            public static ActivityCategory Laser = new ActivityCategory("Laser", 400);            
            public static ActivityCategory View = new ActivityCategory("View", 500);       
            public static ActivityCategory Help = new ActivityCategory("Help", 1000);            
        }
    }

    public class Menu
    {
        public Menu(ActivityCategory category, System.Collections.Generic.List<MenuItem> childItems)
        {
            Category = category;
            ChildItems = childItems;
        }

        public ActivityCategory Category { get; set; }

        public string DisplayName
        {
            get { return Category.Name; }
        }

        public int Weight
        {
            get { return Category.Weight; }
        }

        public System.Collections.Generic.IEnumerable<MenuItem> ChildItems { get; set; }
    }


}
