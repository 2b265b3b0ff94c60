namespace Falcon.Core.Interfaces
{
    /// <summary>
    /// Outcome of a job-changing operation.
    /// </summary>
    public class UpdateJobResult
    {
        /// <summary>
        /// A call with one or two positional bools binds here or to the next constructor. C#
        /// prefers overloads that need no default arguments.
        /// </summary>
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

        /// <summary>
        /// The form the user operations call with named arguments: result (or success) and
        /// updatePage (or updateDrawing). UpdateJob records the change as one undo step whatever
        /// createHistory says.
        /// </summary>
        public UpdateJobResult(bool success = false, bool createHistory = false, bool result = false, bool updatePage = false, bool updateDrawing = false)
        {
            // Either name of each pair sets the property, and RaiseBestFit stays false.
            Success = success || result;
            UpdateDrawing = updateDrawing || updatePage;
        }

        public bool RaiseBestFit { get; set; }

        public bool Success { get; set; }

        public bool UpdateDrawing { get; set; }
    }
}
