/*
 * Reads a flat file stream into a DataTable; parsing settings and encoding are optional.
 */
using System.Data;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    public interface IFileToDataTableReaderService
    {
        DataTable ReadStreamToDataTable(Stream stream, FileParsingSettings parsingSettings = null, System.Text.Encoding encoding = null);
    }
}
