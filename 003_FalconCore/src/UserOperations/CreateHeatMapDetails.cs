/*
 * Side-bar settings for the heat-map operation, plus a background thread that delays recoloring
 * while the tolerance is being edited. Each tolerance change stamps a start time and clears an
 * updated flag. The thread polls about every millisecond and, once more than a quarter second
 * passes with no further change, calls the operation's OnTolerenceChange once. Most of this state
 * is static, so it is shared by every instance and by the one operation they point to.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;
using Falcon.Core.Reflection;

namespace Falcon.Core.UserOperations {

    public class CreateHeatMapDetails : UserOperationDetails
    {
        private readonly IManageCurrentPage _currentPageManager;

        private static CreateHeatMapOperation _heatMap;
        private string _tolerence;
        private bool _isStrict;
        private static TimeSpan _breakDuration;
        private static DateTime _startTime;
        private static bool _running;
        private static bool _tolerenceValueUpdated;
        public CreateHeatMapDetails(IManageCurrentPage currentPageManager, CreateHeatMapOperation heatMap) {
            DisplaySideBar = true;
            Instructions = "Select a plane. Once a plane is selected, the following points measured will be colored based on how offset the points are to the plane. \n\n";
            AllowMultiSelect = false;
            _currentPageManager = currentPageManager;
            _heatMap = heatMap;
            _breakDuration = TimeSpan.FromSeconds(.25);
            _running = true;
            var thread = new Thread(UpdateTolerence);
            thread.Start();
            _tolerenceValueUpdated = true;
            _currentPageManager.AddObjectWithThreadToDispose(this);
        }

        /// <summary>
        /// _running is static, so setting Running to false on any instance ends the polling loop of
        /// every thread started here.
        /// </summary>
        public bool Running {
            get { return _running; }
            set { _running = value; }
        }

        private static void UpdateTolerence()
        {
            while (_running) {
                if (DateTime.UtcNow - _startTime > _breakDuration && !_tolerenceValueUpdated)
                {
                    _heatMap.OnTolerenceChange();
                    _tolerenceValueUpdated = true;
                }
                Thread.Sleep(1);
            }
        }

        [Choice(Label = "Existing Planes", DataSource = "ExistingPlanes")]
        public string SelectedExistingPlane { get; set; }

        /// <summary>
        /// Read from the page manager on every access, so the list includes planes added after
        /// construction.
        /// </summary>
        public List<string> ExistingPlanes {
            get { return _currentPageManager.ExistingPlaneNames(); }
        }

        [Button(Label = "Set Existing Plane")]
        public Action<object> SetExisting { get; set; }

        [Button(Label = "Set New Plane")]
        public Action<object> SetNew { get; set; }

        [Button(Label = "Clear Points")]
        public Action<object> ClearMap { get; set; }

        [Value(Label = "Tolerance:")]
        public string Tolerance
        {
            get
            {
                return _tolerence;
            }
            set
            {
                _tolerence = value;
                // Example: values set at 0 s and again at 0.1 s move the start time to 0.1 s, so
                // recoloring runs once, shortly after 0.35 s.
                _startTime = DateTime.UtcNow;
                _tolerenceValueUpdated = false;
            }
        }

        [Boolean (Label = "Strict Tolerence")]
        public bool IsStrictTolerence
        {
            get { return _isStrict; }
            set
            {

                _isStrict = value;
                // Unlike Tolerance, toggling strict mode recolors at once, without the delay.
                _heatMap.OnTolerenceChange();
            }

        }

        [Button (Label= "Show/Hide Offsets")]
        public Action<object> SetShowOffsets { get; set; }
    }


}
