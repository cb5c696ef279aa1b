/*
 * Marks a file system element as a directory; it adds no members.
 */
namespace CalreVik.Framework.FileSystem.Types
{
    public interface IDiskDirectory : IFileSystemElement
    {
    }
}
