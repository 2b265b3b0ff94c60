/*
 * Runs an interactive fillet between two lines or arcs on a chosen plane, and replaces them with
 * the result from FilletOperations. OnSetExisting limits what can be picked: it calls
 * SetVisible(false) on a page and then sets Visible to true on each line or arc lying within 0.10
 * of the page's plane. Picks accumulate in _selected, which is shared by the selection handler,
 * Clear and the ClearCurrentOperation handler. The fillet runs as soon as a second distinct pick
 * arrives. FilletDetails holds the sidebar settings and calls back into the operation whenever its
 * plane is set. Dispose sets every page visible again and turns off the max-undo mode that the
 * constructor turned on.
 */
using System;
using System.Collections.Generic;
using Castle.Core.Internal;
using Falcon.Core.Activities;
using Falcon.Core.Attributes;
using Falcon.Core.Diagnostics;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Interfaces;
using devDept.Eyeshot.Entities;
using Falcon.Core.Engine;
using Falcon.Core.Geometry.EyeshotConversion;
using devDept.Geometry;
using System.Windows.Forms;
using Falcon.Core.Utility;




namespace Falcon.Core.UserOperations
{
    /// <summary>
    /// Besides handling entity picks, this type reacts to domain events for clearing the operation,
    /// changing page, receiving the control panel and switching operation.
    /// </summary>
    public class FilletUserOperation : IFilletUserOperation, IUserOperation, Handles<ClearCurrentOperation>, IDisposable, Handles<SelectedPageChanged>, Handles<UserControlPanel>, Handles<UserOperationChanged>
    {
        readonly IManageCurrentPage _currentPage;
        readonly IProvideStatus _statusProvider;
        readonly IDistanceConverter _converter;
        readonly IDisplayUserMessage _displayUserMessage;
        readonly IJobHistoryProvider _jobHistoryProvider;
        readonly IDiagnosticsLogger _diagnosticsLogger;
        /// <summary>
        /// Holds at most two picks. Each pick is a distinct entity, compared by reference, and is a
        /// visible CADLine or CADArc.
        /// </summary>
        readonly List<CADEntitySelected> _selected;
        readonly FilletDetails _details;
        /// <summary>
        /// False while the plane is being set up during construction or a page change.
        /// OnSetExisting(true) uses it to skip recomputing visibility during those steps.
        /// </summary>
        bool _initialized;


        public FilletUserOperation(IManageCurrentPage currentPage, IProvideStatus statusProvider, IDistanceConverter converter, IDisplayUserMessage displayUserMessage, IJobHistoryProvider jobHistoryProvider, IDiagnosticsLogger diagnosticsLogger)
        {
            _currentPage = currentPage;
            _statusProvider = statusProvider;
            _converter = converter;
            _displayUserMessage = displayUserMessage;
            _jobHistoryProvider = jobHistoryProvider;
            _diagnosticsLogger = diagnosticsLogger;
            _initialized = false;
       

            // FilletDetails' constructor sets SelectedExistingPlane, which calls back into
            // OnSetExisting(true) and Clear before _details and _selected are assigned.
            // OnSetExisting(true) returns early because _initialized is still false, and Clear
            // needs its null check on _selected for this reason.
            Details = _details = new FilletDetails(_currentPage, this);
            AllowSelection = true;

           _selected = new List<CADEntitySelected>();
            
            // At start-up, plane visibility is applied to every page rather than only the current
            // one.
            OnSetExisting(false);

           // Paired with SetMaxUndo(false) in Dispose.
           _jobHistoryProvider.SetMaxUndo(true);
            DomainEvents.Raise(new CurrentPageChanged());

            _initialized = true;
            
          
        }

        public IUserOperationDetails Details { get; set; }
        public bool AllowSelection { get; set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        public void CADEntitySelected(CADEntitySelected args)
        {

            // Picks are only accepted once a plane name is chosen. With an empty or null name, the
            // pick is ignored and the user is told to choose a plane.
            if (_details.SelectedExistingPlane.IsNullOrEmpty() == false)
            {
               
                // A second click on an already picked entity is ignored, so the same entity can
                // never be filleted with itself.
                if (Contains(args)) return;

                // The exact type is compared, so a subclass of CADLine or CADArc is rejected.
                // Entities made invisible by OnSetExisting are also rejected.
                if ((args.Entity.GetType() == typeof(CADLine) || args.Entity.GetType() == typeof(CADArc)) && args.Entity.Visible)
                {
                    _selected.Add(args);


                    if (args.Entity is CADLine)
                        _currentPage.AddTemporaryItem(new SelectedLine(
                            ((CADLine) args.Entity).Point1, ((CADLine) args.Entity).Point2), true);
                    else
                        _currentPage.AddTemporaryItem(new SelectedArc(
                            ((CADArc) args.Entity).StartPoint, ((CADArc) args.Entity).MidPoint, ((CADArc) args.Entity).EndPoint), true);



                }

                // The count is checked outside the type test, so a rejected pick never triggers
                // the fillet. After two picks the list is always emptied by Clear, whether or not
                // the fillet succeeded.
                if (_selected.Count == 2)
                {
                    PerformFillet();
                    this.Clear();
                    DomainEvents.Raise(new AddHistoryPoint());
                    DomainEvents.Raise(new RefreshViewport());

                }
            }
            else 
            {
                _displayUserMessage.DisplayStandardMessage("Fillet", "Please select a plane to fillet from.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

    
        void PerformFillet()
        {
            // An invalid amount returns with only a status message. The caller still clears both
            // picks and adds a history point.
            if (_details.Amount.IsValid == false)
            {
                _statusProvider.UpdateStatus("Fillet amount must be a valid number.");
                return;
            }

            // The amount is converted from the entered units through the distance converter before
            // FilletOperations receives it.
            var fillet = new FilletOperations(_currentPage, _selected[0], _selected[1], _details.FilletType,
                _details.Amount.GetCommonValue(_converter),
                false);

            var fillets = fillet.Fillet();


            // An ErrorType of -1 marks success. Only then are the two originals removed and each
            // returned entity added to the page.
            if (fillets != null && fillet.ErrorType == -1)
            {
                _currentPage.RemoveItem(_selected[0].Entity);
                _currentPage.RemoveItem(_selected[1].Entity);

                //Draw resulting entities.
                foreach (var entity in fillets)
                    _currentPage.AddItem(entity);
            }

            // An ErrorType of 0 means the fillet type was not usable. An ErrorType of 1 means the
            // entities did not intersect, and the message names whichever setting (radius or
            // chamfer length) could be lowered.
            if (fillets == null && fillet.ErrorType == 0)
            {
                _displayUserMessage.DisplayStandardMessage("Fillet", "Please choose a valid fillet type in the drop down menu.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (fillets == null && fillet.ErrorType == 1 && _details.FilletType == FilletType.Sharp)
            {
                _displayUserMessage.DisplayStandardMessage("Fillet", "Cannot fillet as the entities do not intersect.\r\nEntities have to have a common plane for them to fillet.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (fillets == null && fillet.ErrorType == 1 && _details.FilletType == FilletType.Radius)
            {
                _displayUserMessage.DisplayStandardMessage("Fillet", "Cannot fillet as the entities do not intersect.\r\nEntities have to have a common plane for them to fillet.\r\n\r\nIf you know they intersect, try lowering the \"Arc Radius\" on the left-hand side to a lower value.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            if (fillets == null && fillet.ErrorType == 1 && _details.FilletType == FilletType.Chamfer)
            {
                _displayUserMessage.DisplayStandardMessage("Fillet", "Cannot fillet as the entities do not intersect.\r\nEntities have to have a common plane for them to fillet.\r\n\r\nIf you know they intersect, try lowering the \"Chamfer Length\" on the left-hand side to a lower value.", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        public void Handle(ClearCurrentOperation args)
        {
            // Flags that record whether each of the two picked entities is still among the page's
            // drawn entities.
            bool entity1Drawn = false;
            bool entity2Drawn = false;
            // This restore step only runs with exactly two picks. After a successful fillet, Clear
            // has already emptied the list, so the removed originals are not re-added.
            if (_selected.Count == 2)
            {
                foreach (var entity in _currentPage.GetEntities())
                {
                    
                    if (entity == _selected[0].Entity) 
                        entity1Drawn = true;
                    if (entity == _selected[1].Entity)
                        entity2Drawn = true;
                    // Scanning stops as soon as both picks are found, since the result cannot
                    // change after that.
                    if (entity1Drawn && entity2Drawn) break;
                }
                
                // A picked entity that is missing from the page is drawn again, so clearing the
                // operation never loses it.
                if (entity1Drawn == false)
                    _currentPage.AddItem(_selected[0].Entity);
                 if (entity2Drawn == false)
                    _currentPage.AddItem(_selected[1].Entity);
                
            }

            // Unlike Clear, this handler raises no CurrentPageChanged event.
            _selected.Clear();
            _currentPage.ClearTemporaryItems();
            _currentPage.ClearPendingPoints();
        }

        public void Handle(SelectedPageChanged args)
        {
            // With _initialized false, the SelectedExistingPlane assignment below only stores the
            // name and clears picks; OnSetExisting returns without recomputing visibility.
            _initialized = false;
            Clear();

            // With no current page, _initialized is left false, so later plane changes also skip
            // the visibility update.
            if (_currentPage.GetJobData().CurrentPage == null) return;

            string tempPlaneId =_currentPage.GetJobData().CurrentPage.SelectedPlaneId;
            _details.SelectedExistingPlane = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(tempPlaneId);
            this.UpdatePlanesList();

            _initialized = true;
        }

        public void Handle(UserControlPanel args)
        {
            // Stores the sidebar controls on the job data. UpdatePlanesList and the amount-label
            // events look them up from there.
            _currentPage.GetJobData().SetControls(args.Controls);
        }

         public void Handle(UserOperationChanged args)
         {
             
            // Resets the amount field to the "N/A", disabled state, which is the same state
            // FilletDetails sets for the Sharp type.
            DomainEvents.Raise(new UpdateLinearMeasurementValue(_currentPage.GetJobData().GetControls(), "N/A", true));
         }
        
        public void Clear()
        {
            // _selected can still be null here, when Clear runs from inside the constructor
            // through FilletDetails.
            if (_selected != null)
                _selected.Clear();

            _currentPage.ClearTemporaryItems();
            _currentPage.ClearPendingPoints();
            #region refresh drawings if necessary.
                // Makes the page redraw once temporary highlights and pending points are gone.
                DomainEvents.Raise(new CurrentPageChanged());
            #endregion
        }

        bool Contains(CADEntitySelected entity)
        {
            foreach (var entities in _selected)
            {
                // Entities are compared by reference, not by value.
                if (entities.Entity == entity.Entity) return true;
            }
            return false;
        }

        public  void OnSetExisting(bool planeChanged)
        {
            
                // Returns with no pages, so neither the single-page path nor the all-pages path
                // runs.
                if (_currentPage.GetJobData().Pages.Count == 0) return;

                // A plane change that arrives during construction or a page change is ignored.
                if(planeChanged && _initialized == false)return;
                if (planeChanged)
                {
                   
                    // _details is null only while FilletDetails is still being constructed. In
                    // that case the page's own selected plane is used.
                    if (_details == null)
                    {
                        string tempPlaneId = _currentPage.GetJobData().CurrentPage.SelectedPlaneId;
                       var planeName = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(tempPlaneId);
                        _currentPage.SetPlane(planeName);
                    }
                    else
                    {
                        _currentPage.SetPlane(_details.SelectedExistingPlane);    
                    }

                    _currentPage.GetJobData().CurrentPage.SetVisible(false);
                    // Plane is read as a list of at least three points. A null plane leaves the
                    // page with SetVisible(false) applied and no entity re-shown.
                    List<CADPoint> planeSelected = _currentPage.GetJobData().CurrentPage.Plane;
                    
                    //If we don't have an existing plane, finish now.
                    if (planeSelected == null) return;

                    // Builds the plane from the first three points. Curves within a 0.10 tolerance
                    // of it count as lying in it.
                    Point3D P1 = new Point3D(planeSelected[0].X, planeSelected[0].Y, planeSelected[0].Z);
                    Point3D P2 = new Point3D(planeSelected[1].X, planeSelected[1].Y, planeSelected[1].Z);
                    Point3D P3 = new Point3D(planeSelected[2].X, planeSelected[2].Y, planeSelected[2].Z);
                    Plane plane = new Plane(P1, P2, P3);

                   
                    // Works on a copy of the entity list, then assigns it back to the page. The
                    // CADEntity objects themselves are shared, so setting Visible changes them
                    // directly.
                    var entities = new List<CADEntity>(_currentPage.GetJobData().CurrentPage.Entities);
                    foreach (var entity in entities)
                    {
                       
                        var tempEntity = entity.ToEyeshotEntity();
                       
                        // Only Eyeshot Line and Arc results are tested. Any other entity keeps
                        // whatever visibility SetVisible(false) gave it.
                        if ((tempEntity is Line || tempEntity is Arc) && ((ICurve)tempEntity).IsInPlane(plane, 0.10))
                        {
                            entity.Visible = true;
                        }
                    }
                     // Assigning the list back and adding a temporary history point records the
                     // new visibility. Dispose clears these temporary points.
                     _currentPage.GetJobData().CurrentPage.Entities = entities;
                   DomainEvents.Raise(new AddTemporaryHistoryPoint());
                    DomainEvents.Raise(new CurrentPageChanged());
                }
                else
                {
                    // This path visits every page by switching CurrentPageId, so SetPlane and
                    // CurrentPage act on each page in turn. The original page is restored
                    // afterwards.
                    var origid = _currentPage.GetJobData().CurrentPageId;

                    foreach (var page in _currentPage.GetJobData().Pages)
                    {
                        // Each page uses its own selected plane rather than the details' plane.
                        _currentPage.GetJobData().CurrentPageId = page.Id;
                        _currentPage.SetPlane(page.GetPlaneNameByID(page.SelectedPlaneId));
                        _currentPage.GetJobData().CurrentPage.SetVisible(false);
                        List<CADPoint> planeSelected = _currentPage.GetJobData().CurrentPage.Plane;

                        //If we don't have an existing plane, finish now.
                        if (planeSelected == null) continue;

                        var P1 = new Point3D(planeSelected[0].X, planeSelected[0].Y, planeSelected[0].Z);
                        var P2 = new Point3D(planeSelected[1].X, planeSelected[1].Y, planeSelected[1].Z);
                        var P3 = new Point3D(planeSelected[2].X, planeSelected[2].Y, planeSelected[2].Z);
                        var plane = new Plane(P1, P2, P3);


                        var entities = new List<CADEntity>(_currentPage.GetJobData().CurrentPage.Entities);
                        foreach (var entity in entities)
                        {
                            var tempEntity = entity.ToEyeshotEntity();
                            if ((tempEntity is Line || tempEntity is Arc) &&
                                ((ICurve)tempEntity).IsInPlane(plane, 0.10))
                            {
                                entity.Visible = true;
                            }
                        }
                        _currentPage.GetJobData().CurrentPage.Entities = entities;
                        DomainEvents.Raise(new AddTemporaryHistoryPoint());
                    }

                    _currentPage.GetJobData().CurrentPageId = origid;
                    // int.Parse requires the page id to be a decimal string. For example, an id of
                    // "3" sets CurrentPageNumber to 3, and a non-numeric id throws
                    // FormatException.
                    _currentPage.GetJobData().CurrentPageNumber = int.Parse(origid);
                    DomainEvents.Raise(new CurrentPageChanged());
                }
           
        }

        public void OnClearPending(object obj)
        {
            this.Clear();
        }

        void UpdatePlanesList()
        {
           // Pushes every existing plane name, with the current page's selected plane preselected,
           // into the "Existing Planes:" choice control stored by the UserControlPanel handler.
           var results = _currentPage.ExistingPlaneNames();
            string tempPlaneId = _currentPage.GetJobData().CurrentPage.SelectedPlaneId;
            string name = _currentPage.GetJobData().CurrentPage.GetPlaneNameByID(tempPlaneId) ;
            DomainEvents.Raise((new UpdateChoiceControl(_currentPage.GetJobData().GetControls(), "Existing Planes:", null, name, results)));
        }

        public void MeasurementRecieved(MeasurementRecieved args) { }
        public void CADEntitiesSelected(CADEntitiesSelected args) { }

        public void Dispose()
        {
            try
            {

                // Everything inside the try is best-effort cleanup. Any exception is logged, and
                // CurrentPageChanged is still raised afterwards.
                foreach (var page in _currentPage.GetJobData().Pages)
                {
                    page.SetVisible(true);
                }
                Clear();
                _jobHistoryProvider.ClearTemporaryPoints();
                 _jobHistoryProvider.Recolor();
            _jobHistoryProvider.SetMaxUndo(false);
            }
            catch (Exception e) { _diagnosticsLogger.WriteException(e);}

            // Raised outside the try so the view refreshes even when cleanup failed.
            DomainEvents.Raise(new CurrentPageChanged());

        }
    }
    
    /// <summary>
    /// Sidebar settings for the fillet. The attributes label each property for the control panel,
    /// and changing the fillet type or plane acts on the owning operation immediately.
    /// </summary>
    public class FilletDetails : UserOperationDetails
    {
        readonly IManageCurrentPage _manageCurrentPage;
        readonly FilletUserOperation _operation;
        string _selectedExistingPlane;

        FilletType _filletType;

       public FilletDetails(IManageCurrentPage manageCurrentPage, FilletUserOperation operation)
        {
            _manageCurrentPage = manageCurrentPage;
            _operation = operation;
           // Assigns the field rather than the property, so no UpdateLinearMeasurementValue event
           // is raised during construction.
           _filletType = FilletType.Sharp;
            // Goes through the property setter, which calls back into the operation while it is
            // still being built.
            SelectedExistingPlane = manageCurrentPage.GetCurrentPlane();
            // The default amount of 2 is marked valid up front, so a fillet can run without the
            // user typing a value.
            Amount = new LinearMeasurementValue() {EnteredText ="2", IsValid=true, Value=2};
            DisplaySideBar = true;
            Instructions = @"Click on two entities (Line or Arc) on the selected plane to fillet them together.";
        }


        [Choice(Label="Fillet Type:")]
        public FilletType FilletType
        {
            get
            {
                return _filletType;
            }
            set
            {
                // The type is matched by enum name. Sharp disables the amount as "N/A", Chamfer
                // and Radius enable it with their own label, and any other value sends an empty
                // label with the field enabled.
                bool na = false;
                string text = "";
                if (value.ToString() == "Sharp")
                {
                    na = true;
                    text = "N/A";
                }
                if (value.ToString() == "Chamfer")
                {
                    na = false;
                    text = "Chamfer Length:";
                }
                if (value.ToString() == "Radius")
                {
                    na = false;
                    text = "Arc Radius:";
                }
                // The field is stored before the event is raised, so handlers see the new type.
                _filletType = value;
                DomainEvents.Raise(new UpdateLinearMeasurementValue(_manageCurrentPage.GetJobData().GetControls(), text, na));
            }
        }
        [LinearMeasurementValueAttribute(Label="N/A")]
        [SaveInSettings]
        public LinearMeasurementValue Amount { get; set; }


        [Falcon.Core.Attributes.Choice(Label="Existing Planes:", DataSource="ExistingPlanes")]
        public string SelectedExistingPlane {
            get { return _selectedExistingPlane;}
            // Each assignment recomputes plane visibility (once _initialized is true) and drops
            // any picks made on the previous plane.
            set {  _selectedExistingPlane =value ;
                _operation.OnSetExisting(true);   
                _operation.Clear();
            }
        }

        [Button(Label="Clear Pending")]
        public Action<object> ClearPending
        {
            // The "Clear Pending" button runs the operation's Clear through this delegate.
            get { return _operation.OnClearPending; }
        }

        public List<string> ExistingPlanes
        {
            // Read on every access, so the list reflects planes added since the last read. The
            // DataSource on SelectedExistingPlane names this property.
            get {return _manageCurrentPage.ExistingPlaneNames();
   
            }
        }


     
    }
}
