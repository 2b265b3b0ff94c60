namespace Falcon.EvneVan.Windows.JobDetails
{
    public class DetailsForLP
    {
        public string FloorNumber { get; set; }
        public string RoomNumber { get; set; }
    }
}
