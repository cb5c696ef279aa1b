using System.IO;
using System.Linq;

namespace CalreVik.Framework.Helpers;

/// <summary>
///     Tools for file
/// </summary>
public static class FileTools
{
    /// <summary>
    ///     Get the content of a file as a stream
    /// </summary>
    /// <param name="fi"></param>
    /// <returns></returns>
    public static Stream GetAsReadableStream(FileInfo fi)
    {
        // The caller owns and must dispose the returned stream.
        return new FileStream(fi.FullName, FileMode.Open, FileAccess.Read);
    }


    /// <summary>
    ///     Clean the file name (will remove the not allowed chars)
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public static string? GetCleanedFilename(this string? filename)
    {
        if (filename == null)
        {
            return null;
        }

        // The invalid set depends on the operating system, so results can differ between Windows
        // and Linux.
        var invalid = Path.GetInvalidFileNameChars();

        // Invalid characters are removed, not replaced, so a name made only of them becomes an
        // empty string.
        return new string(filename.Where(c => !invalid.Contains(c)).ToArray());
    }
}
