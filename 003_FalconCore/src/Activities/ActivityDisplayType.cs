/*
 * Whether an activity is shown as a button or a dropdown.
 */
namespace Falcon.Core.Activities
{
    public enum ActivityDisplayType
    {
        Button,
        Dropdown
    }
}
