/*
 * Describes a laser-repositioning operation by implementing IUserOperationDetails directly instead
 * of inheriting a base class, so it declares its own DisplaySideBar, Instructions and
 * AllowMultiSelect. The constructor fixes the first two, and PointCount carries a text count that
 * views bind to and refresh from PropertyChanged.
 */
using System;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class RepositionLaserDetails : IUserOperationDetails, System.ComponentModel.INotifyPropertyChanged
    {
        private string _pointCount;

        public RepositionLaserDetails()
        {
            DisplaySideBar = true;
            Instructions = "Measure three points, move laser, then measure those 3 points again";
        }

        public Boolean DisplaySideBar { get; private set; }
        public string Instructions { get; private set; }
        /// <summary>
        /// Nothing here assigns this, so it keeps its default of false.
        /// </summary>
        public Boolean AllowMultiSelect { get; private set; }


        [BoundText]
        public string PointCount
        {
            get { return _pointCount; }
            set
            {
                // Setting the same string again is ignored, so listeners fire only on real
                // changes.
                if (value != _pointCount)
                {
                    _pointCount = value;
                    OnPropertyChanged("PointCount");
                }
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public event EventHandler RefreshDetails;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    }
}
