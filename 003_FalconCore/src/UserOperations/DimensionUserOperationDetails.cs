/*
 * Holds the settings for creating a dimension between two clicked points on a selected plane, with
 * each property tagged by attributes that give it a label, a control kind or a data source.
 * Distance, OffsetAmount and TextSize raise PropertyChanged only when their value actually
 * changes. Clear, SnapToClosest, Plane and ExistingPlanes are plain auto-properties and raise no
 * notification. Properties marked SaveInSettings are set to defaults in the constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;

namespace Falcon.Core.UserOperations
{
    public class DimensionUserOperationDetails : UserOperationDetails, INotifyPropertyChanged
    {
        private string _distance;
        private LinearMeasurementValue _offsetAmount;
        private double _textSize;

        /// <summary>
        /// The OffsetAmount and TextSize defaults go through the setters, so they raise
        /// PropertyChanged, but no handler can be attached yet.
        /// </summary>
        public DimensionUserOperationDetails()
        {
            DisplaySideBar = true;
            Instructions =
                "Select a plane, then click two points to create a dimension, finally select the dimension.";
            OffsetAmount = LinearMeasurementValue.CreateStandard(10);
            TextSize = 5;
        }

        [BoundText]
        public string Distance
        {
            get { return _distance; }
            set
            {
                // String equality is by value, so assigning identical text raises no event.
                if (value == _distance)
                    return;
                _distance = value;
                OnPropertyChanged("Distance");
            }
        }

        [Button(Label = "Clear")]
        public Action<object> Clear { get; set; }

        [Boolean(Label = "Snap to closest Point"), SaveInSettings]
        public bool SnapToClosest { get; set; }

        /// <summary>
        /// DataSource names ExistingPlanes as a string, so renaming that property must update this
        /// text.
        /// </summary>
        [Choice(Label = "Plane", DataSource = "ExistingPlanes")]
        public string Plane { get; set; }

        [LinearMeasurementValue(Label = "Offset Amount:"), SaveInSettings]
        public LinearMeasurementValue OffsetAmount
        {
            get { return _offsetAmount; }
            set
            {
                // The static Equals accepts null on either side, so clearing or first setting the
                // value cannot throw.
                if (Equals(value, _offsetAmount))
                    return;
                _offsetAmount = value;
                OnPropertyChanged("OffsetAmount");
            }
        }

        [Value(Label = "Text Size:"), SaveInSettings]
        public double TextSize
        {
            get { return _textSize; }
            set
            {
                // Unlike ==, Equals treats NaN as equal to NaN, so assigning NaN twice raises only
                // one event.
                if (Equals(value, _textSize))
                    return;
                _textSize = value;
                OnPropertyChanged("TextSize");
            }
        }

        public List<string> ExistingPlanes { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first means a handler removed between the check and the call
            // cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
