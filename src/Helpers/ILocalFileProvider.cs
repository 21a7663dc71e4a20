/*
 * Contract for saving a stream asynchronously under a file name, returning a string.
 */
using System.Threading.Tasks;
using System.IO;

namespace VeldaRa.Helpers
{
    public interface ILocalFileProvider
    {
        Task<string> SaveFileToDisk(Stream stream, string fileName);
    }
}
