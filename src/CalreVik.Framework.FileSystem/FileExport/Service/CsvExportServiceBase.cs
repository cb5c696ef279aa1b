/*
 * A base for CSV exports, where subclasses build the content in a StringBuilder. GetFile returns
 * that content as an in-memory UTF-8 file named by SuggestFileName, and SaveFile writes it to
 * disk.
 */
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileExport.Result;
using CalreVik.Framework.FileSystem.Tools;
using CalreVik.Framework.FileSystem.Types;
using System.IO;
using System.Text;

namespace CalreVik.Framework.FileSystem.FileExport.Service
{
    public abstract class CsvExportServiceBase : IExportService
    {
        protected static readonly Encoding Encoding = Encoding.UTF8;

        protected readonly IMessageList MessageList;
        protected readonly CsvTools CsvTools;

        protected CsvExportServiceBase()
        {
            MessageList = new MessageList();
            CsvTools = new CsvTools();
        }

        protected abstract string SuggestFileName();

        protected IMemoryFile GetFile(StringBuilder fileContent)
        {
            // The stream is rewound after the flush so the returned file reads from its start. The
            // writer is not disposed, since disposing it would close the stream.
            MemoryStream stream = new MemoryStream();
            StreamWriter writer = new StreamWriter(stream, Encoding);
            writer.Write(fileContent.ToString());
            writer.Flush();
            stream.Seek(0, SeekOrigin.Begin);

            return new MemoryFile(SuggestFileName(), "text/csv", stream);
        }

        protected void SaveFile(StringBuilder fileContent, string destinationPath)
        {
            using StreamWriter fileStreamWriter = new(destinationPath, true, Encoding);
            fileStreamWriter.Write(fileContent);
            fileStreamWriter.Flush();
        }

        public abstract IGenerateFileResult GenerateFile();
    }
}
