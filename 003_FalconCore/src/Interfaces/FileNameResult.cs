/*
 * Pairs a success flag with a file name so both return together.
 */
using System.Security.AccessControl;

namespace Falcon.Core.Interfaces
{
    public class FileNameResult
    {
        public bool Result { get; set; }
        public string FileName { get; set; }
    }
}
