using FileHelpers;
using NLog;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CalreVik.Framework.FileSystem.FileImport.FlatFile
{
    /// <summary>
    /// Turns a flat-file stream into typed records with FileHelpers. The record layout comes from
    /// the TFileLine attributes.
    /// </summary>
    public class FlatFileToObjectsReaderService : IFileToObjectsReaderService
    {
        /// <summary>
        /// Instantiate the logger
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reads a flat file and changes it into a list of line records in memory.
        /// </summary>
        /// <param name="stream">The content of the file as a stream object.</param>
        /// <param name="encoding">Optional encoding to interpret the text file's content in. Can auto-detect UTF-8 and Unicode when not set.</param>
        /// <returns></returns>
        /// <exception cref="FileHelpers.FileHelpersException">Error while parsing or reading the file.</exception>
        public List<TFileLine> ReadStream<TFileLine>(Stream stream, Encoding encoding = null)
            where TFileLine : FlatFileLine
        {
            try
            {
                //Declaration of the CSV reader engine
                FileHelperEngine<TFileLine> reader = new FileHelperEngine<TFileLine>();

                // Rewinds so the whole file is read even if the stream was consumed before. The
                // stream must be seekable.
                stream.Seek(0, SeekOrigin.Begin);

                // Disposing this reader also closes the caller's stream.
                using (var sw = encoding == null
                    ? new StreamReader(stream, true)
                    : new StreamReader(stream, encoding))
                {
                    //Record read
                    var records = reader.ReadStream(sw);

                    Logger.Debug($"Found {records.Length} lines to process in file");

                    // Copies the array into a list so callers can add or remove records.
                    return new List<TFileLine>(records);
                }
            }
            catch (FileHelpersException ex)
            {
                // Only FileHelpers errors are logged here before being rethrown unchanged. Other
                // exceptions pass through without a log entry.
                Logger.Warn(ex, "Error while reading file");
                throw;
            }
        }

    }
}
