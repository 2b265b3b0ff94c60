/*
 * Holds the user's settings for importing a DXF file as a drop-in: the file name and the
 * horizontal and vertical angles in degrees. Each of these raises PropertyChanged only when its
 * value actually changes. The attributes tie each property to a text field, number field or
 * button. The three Action properties are button callbacks that this class never sets itself.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Falcon.Core.Annotations;
using Falcon.Core.Attributes;

namespace Falcon.Core.UserOperations
{
    public class ImportDXFUserOperationDetails : UserOperationDetails, INotifyPropertyChanged
    {
        private string _fileName;
        private double _angle;
        private double _verticalAngle;

        public ImportDXFUserOperationDetails()
        {
            DisplaySideBar = true;
            Instructions =
                "Choose a DXF file to import as a drop-in and click on the page where it should be imported. If you want the drop-in to be flush with a plane or wall, set the vertical and horizontal angles.";
            // The field already defaults to 0, so this assignment hits the equality check and
            // raises no event.
            Angle = 0;
        }

        [Button(Label = "Choose File")]
        public System.Action<object> ChooseFile { get; set; }

        [BoundText]
        public string FileName
        {
            get { return _fileName; }
            set
            {
                if (value == _fileName) return;
                _fileName = value; 
                // Passes the name explicitly, so renaming the property means updating this string
                // too.
                OnPropertyChanged("FileName");

            }
        }

        [Value(Label = "Horizontal Angle In Degrees")]
        public double Angle
        {
            get { return _angle; }
            set
            {
                // double.Equals treats NaN as equal to NaN, unlike ==, so assigning NaN twice
                // raises the event only once.
                if (value.Equals(_angle))
                   
                    return;
                _angle = value;
                OnPropertyChanged("Angle");
            }
        }

        [Button(Label = "Horizontal Two Point Angle")]
        public System.Action<object> TwoPointAngle { get; set; }

        [Value(Label = "Vertical Angle In Degrees")]
        public double VerticalAngle
        {
            get { return _verticalAngle; }
            set
            {
                if (value.Equals(_verticalAngle))
                    return;
                _verticalAngle = value;
                OnPropertyChanged("VerticalAngle");
            }
        }

        [Button(Label = "Veritcal Two Point Angle")]
        public System.Action<object> VerticalTwoPointAngle { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying to a local keeps the null check and the call on the same delegate even if a
            // handler unsubscribes in between.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }


    }


}
