/*
 * Compares directories by full path, so sets and dictionaries treat a path once. Trailing
 * separators are ignored, and letter case is ignored only on Windows.
 */
using CalreVik.Framework.FileSystem.Types;

namespace CalreVik.Framework.FileSystem.Comparers
{
    /// <summary>
    /// Two directories are equal when their full paths are, trailing separators aside
    /// </summary>
    public class DirectoryEqualityComparer : IEqualityComparer<IDiskDirectory>
    {
        /// <summary>
        /// C:\Data\ and c:\data are equal on Windows; elsewhere /data and /Data are never equal.
        /// </summary>
        private static readonly StringComparer PathComparer =
            OperatingSystem.IsWindows() ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;

        public bool Equals(IDiskDirectory x, IDiskDirectory y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return PathComparer.Equals(Normalize(x.FullName), Normalize(y.FullName));
        }

        public int GetHashCode(IDiskDirectory obj)
        {
            return obj?.FullName == null ? 0 : PathComparer.GetHashCode(Normalize(obj.FullName));
        }

        private static string Normalize(string path)
        {
            return path?.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }
    }
}
