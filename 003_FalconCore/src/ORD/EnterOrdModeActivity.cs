using Falcon.Core.Activities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Engine;
using Falcon.Core.Geometry;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.ORD
{
  /// <summary>
  /// Enter ORD mode activity.
  /// </summary>
  public class EnterORDModeActivity : ORDAbstractActivity
  {

    /// <summary>
    /// Initializes a new instance of the <see cref="EnterORDModeActivity" /> class.
    /// </summary>
    public EnterORDModeActivity(IDisplayUserMessage userMessage) : base(userMessage)
    {
      Category = ORDActivities.Common.ORD;
      Name = "Enter ORD Mode";
      // The lowest weight of the ORD actions, and it has no mode check because this action is what
      // enters ORD mode.
      Weight = 100;
      DisplayInToolBox = false;
      Perform = OnPerform;
      DisplayType = ActivityDisplayType.Button;
    }

    private void OnPerform()
    {
      // The user operation that handles the raised event is what sets up ORD mode; this action
      // only starts it.
      DomainEvents.Raise(StartUserOperation.Create<IEnterORDModeUserOperation>());
    }

    /// <summary>
    /// Gets or sets the display type.
    /// </summary>
    public override ActivityDisplayType DisplayType { get; set; }
  }
}
