/*
 * Places a text label where the user clicks. A single-entity selection puts a CADText at the
 * selection's closest point, using the text and size held in the operation's details object. The
 * text is added to the current page inside a job update that asks for history, and AddHistoryPoint
 * is raised afterwards.
 */
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Utility;

namespace Falcon.Core.UserOperations
{
    public class AddTextUserOperation : IAddTextUserOperation
    {
        readonly IManageCurrentPage _currentPageManager;
        public AddTextUserOperation(IManageCurrentPage currentPageManager)
        {
            _currentPageManager = currentPageManager;
            // Created once here and returned by Details, so any value the user edits on that same
            // object is read at each later click.
            TextDetails = new AddTextDetails();
        }
        public void CADEntitySelected(CADEntitySelected args)
        {
            AddText(args.Closest);
        }
        /// <summary>
        /// The text is built and added inside the UpdateJob callback, and the history point is
        /// raised only after that call returns.
        /// </summary>
        private void AddText(CADPoint cadPoint)
        {
            _currentPageManager.UpdateJob(() =>
            {
                var cadText = new CADText(cadPoint.X, cadPoint.Y, cadPoint.Z);
                cadText.Text = TextDetails.Text;
                cadText.Size = TextDetails.Size;
                _currentPageManager.AddItem(cadText);
                return new UpdateJobResult(success: true, createHistory: true);
            });
            DomainEvents.Raise(new AddHistoryPoint());
        }
        protected AddTextDetails TextDetails {get;set;}

        /// <summary>
        /// This operation ignores multi-selection and measurement events.
        /// </summary>
        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details
        {
            get { return TextDetails; }
        }

        public bool AllowSelection
        {
            get { return true; }
        }

        public bool KeepPendingPoints {get;set;}

        public bool KeepPendingPointsOnExit { get; set; }

        public string Arguments { get; set; }
    }

    public class AddTextDetails : UserOperationDetails
    {
        public AddTextDetails()
        {
            DisplaySideBar = true;
            Instructions = "Click on the point to which you'd like to add text";
            AllowMultiSelect = false;
            // Size starts at 1. Text starts null until the user sets it.
            Size = 1;
        }

        [Attributes.Value(Label = "Text:")]
        [Attributes.SaveInSettings]
        public string Text { get; set; }

        [Attributes.Value(Label = "Size:")]
        [Attributes.SaveInSettings]
        public double Size { get; set; }
    }
}
