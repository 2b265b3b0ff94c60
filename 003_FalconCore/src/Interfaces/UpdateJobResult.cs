namespace Falcon.Core.Interfaces
{
    public class UpdateJobResult
    {
        public UpdateJobResult(bool success)
        {
            Success = success;
        }

        public UpdateJobResult(bool success, bool updateDrawing)
        {
            Success = success;
            UpdateDrawing = updateDrawing;
            RaiseBestFit = false;
        }

        public bool RaiseBestFit { get; set; }

        public bool Success { get; set; }

        public bool UpdateDrawing { get; set; }
    }
}
