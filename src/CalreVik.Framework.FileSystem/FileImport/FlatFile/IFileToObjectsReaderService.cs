/*
 * Reads a flat file stream into one typed object per line, with an optional encoding.
 */
using System.Text;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    public interface IFileToObjectsReaderService
    {
        List<TFileLine> ReadStream<TFileLine>(Stream stream, Encoding encoding = null) where TFileLine : FlatFileLine;
    }
}
