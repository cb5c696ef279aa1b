/*
 * Opens files as read-only streams and strips forbidden file-name characters.
 */
using System.IO;
using System.Linq;

namespace CalreVik.Framework.Helpers
{
    public class FileTools
    {
        public static Stream GetAsReadableStream(FileInfo fi)
        {
            // The caller owns the returned stream and must dispose it to release the file handle.
            var filestream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read);
            return filestream;
        }


        /// <summary>
        /// Removes invalid characters from a filename
        /// </summary>
        /// <param name="filename">The filename to cleanup</param>
        /// <returns></returns>
        public static string GetCleanedFilename(string filename)
        {
            if (filename == null) return null;

            var invalid = Path.GetInvalidFileNameChars();
            // The invalid set depends on the platform, so "a/b.txt" becomes "ab.txt", and a name
            // made only of invalid characters yields an empty string.
            return new string(filename.Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}
