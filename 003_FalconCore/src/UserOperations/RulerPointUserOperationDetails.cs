/*
 * Holds the settings for a ruler-point measuring operation: a ruler length that is saved in
 * settings, two button actions and display flags. The constructor fixes the flags and instruction
 * text. Setting Amount raises PropertyChanged so bound views can refresh. The button delegates are
 * assigned from outside, and nothing here invokes them or raises RefreshDetails.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using devDept.Geometry;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations
{
    public class RulerPointUserOperationDetails : IUserOperationDetails, INotifyPropertyChanged
    {
        public RulerPointUserOperationDetails()
        {
            // The default length is 20, matching the label of the first button.
            Amount = LinearMeasurementValue.CreateStandard(20);
            DisplaySideBar = true;
            AllowMultiSelect = false;
            Instructions =
                "Measure point furthest out on ruler then the middle point and the point at tip of ruler will be drawn for you.";
        }
       
        /// <summary>
        /// Private setters mean these values cannot change after the constructor.
        /// </summary>
        public bool DisplaySideBar { get; private set; }
        public string Instructions { get; private set; }
        public bool AllowMultiSelect { get; private set; }
       
        public event EventHandler RefreshDetails;
        private LinearMeasurementValue _amount;
        [LinearMeasurementValue(Label = "Ruler Length:")]
        [SaveInSettings]
        public LinearMeasurementValue Amount
        {
            get { return _amount; }
            set
            {
                _amount = value;
                // The name is passed explicitly, so CallerMemberName's default is not used here.
                OnPropertyChanged("Amount");
            }
        }
      
        [Button(Label = "20\" Ruler")]
        public Action<object> Distance20Inches { get; set; }

        [Button(Label = "5\" Ruler")]
        public Action<object> Distance5Inches { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first keeps a subscriber removed after the null check from
            // causing a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
