using System.Windows.Forms;
using Falcon.Core.Activities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
  /// <summary>
  /// Add ORD windows activity.
  /// </summary>
  public class AddWindowsActivity : ORDAbstractActivity
  {
    private readonly IManageCurrentPage _currentPage;

    /// <summary>
    /// Initializes a new instance of the <see cref="AddWindowsActivity" /> class.
    /// </summary>
    /// <param name="currentPage">The current page.</param>
    public AddWindowsActivity(IManageCurrentPage currentPage)
    {
      _currentPage = currentPage;
      Category = ORDActivities.Common.ORD;
      Name = "Add Windows";
      // The weight likely orders the button among the ORD actions: enter mode is 100, walls 200,
      // windows 310 and doors 320.
      Weight = 310;
      // The button is kept out of the toolbox and appears only in the ORD category.
      DisplayInToolBox = false;
      Perform = OnPerform;
      DisplayType = ActivityDisplayType.Button;
    }

    private void OnPerform()
    {

      // The ORD details on the current page are what mark ORD mode as active, so windows can only
      // be added after entering the mode.
      if (false == _currentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY))
      {
        MessageBox.Show("Enter ORD mode before adding ORD windows");
      }
      else
      {
        DomainEvents.Raise<StartUserOperation>(StartUserOperation.Create<IAddWindowsUserOperation>());
      }
    }

    /// <summary>
    /// Gets or sets the display type.
    /// </summary>
    public override ActivityDisplayType DisplayType { get; set; }
  }
}
