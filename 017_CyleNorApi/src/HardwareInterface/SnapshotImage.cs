using CyleNor.Api.GeoMath;

namespace CyleNor.Api.HardwareInterface
{
    /// <summary>
    /// A JPEG snapshot with its crosshair; the direction the sensor looked in is added from the
    /// angle measurement that follows the snapshot.
    /// </summary>
    public class SnapshotImage : ISnapImage
    {
        private readonly byte[] _Data;
        private readonly Point _Crosshair;
        private SensorDirection _Direction;

        public SnapshotImage(byte[] p_Data, Point p_Crosshair)
        {
            _Data = p_Data;
            _Crosshair = p_Crosshair;
        }

        public byte[] Data
        {
            get { return _Data; }
        }

        public SensorDirection Direction
        {
            get { return _Direction; }
            internal set { _Direction = value; }
        }

        public Point Crosshair
        {
            get { return _Crosshair; }
        }
    }
}
