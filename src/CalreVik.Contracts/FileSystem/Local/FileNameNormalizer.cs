using System.IO;
using System.Linq;

namespace CalreVik.Contracts.FileSystem.Local
{
    /// <summary>
    /// Makes names usable as local file names.
    /// </summary>
    public static class FileNameNormalizer
    {
        /// <summary>
        /// Removes the characters that a file name may not hold; null stays null.
        /// </summary>
        public static string NormalizeName(string name)
        {
            if (name == null)
            {
                return null;
            }

            var invalid = Path.GetInvalidFileNameChars();
            return new string(name.Where(c => !invalid.Contains(c)).ToArray());
        }
    }
}
