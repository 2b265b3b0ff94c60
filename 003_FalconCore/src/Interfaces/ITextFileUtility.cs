/*
 * Writes, checks the existence of, and reads whole text files by path.
 */
namespace Falcon.Core.Interfaces
{
    public interface ITextFileUtility
    {
        void WriteAllText(string path, string contents);
        bool Exists(string path);
        string ReadAllText(string path);
    }
}
