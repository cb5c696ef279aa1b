using System;
using System.IO;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;
using CalreVik.Framework.FileSystem.FileImport.Service;
using CalreVik.Framework.Helpers;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;

namespace CalreVik.BLL.Services.ImportExportCommon
{
    /// <summary>
    /// Tests to see if a file is viable for import
    /// </summary>
    public class ImportFileTester : IImportFileTester, IFileTester
    {
        /// <summary>
        /// Supplies the translated error text, keyed by "Translations.Import.Errors" plus a message
        /// name, with the file name as the format argument.
        /// </summary>
        private readonly IUITranslationProvider _translationContext;

        /// <summary>
        /// The message container in which this service will store messages
        /// </summary>
        private IMessageList _messageContainer;

        /// <summary>
        /// A logger for this class
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        public ImportFileTester(IUITranslationProvider translationContext)
        {
            _translationContext = translationContext;
        }

        /// <summary>
        /// Sets the message container to use for error reporting for this service
        /// </summary>
        /// <param name="messageContainer"></param>
        public void SetMessageContainer(IMessageList messageContainer)
        {
            _messageContainer = messageContainer;
        }

        /// <summary>
        /// Verifies the file
        /// </summary>
        /// <returns></returns>
        public bool VerifyFile(Stream stream, string filename)
        {
            // Extension is checked first and the || short-circuits, so a non-CSV name never has
            // its stream read for encoding and reports only the extension error.
            if (!VerifyExtension(filename) || !VerifyEncoding(filename, stream))
                return false;
            return true;
        }

        /// <summary>
        /// Verifies only the extension of the file
        /// </summary>
        /// <returns></returns>
        private bool VerifyExtension(string filename)
        {
            // The comparison ignores case, so "data.CSV" passes; only the ending of the name is
            // tested, not the content.
            if (!filename.EndsWith(".csv", StringComparison.OrdinalIgnoreCase))
            {
                Logger.Warn($"The file {filename} is not a CSV.");
                // Callers must call SetMessageContainer before VerifyFile, since failures are
                // added to the container and a null container throws here.
                _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Error, _translationContext.GetLabelFormat("Translations.Import.Errors", "InvalidFileExtension", filename)));
                return false;
            }
            return true;
        }

        private bool VerifyEncoding(string filename, Stream stream)
        {
            // A null result means no recognised byte-order mark; a file without one is rejected
            // rather than read with a default encoding.
            var encoding = new FileEncodingTools().GetEncoding(stream, null);
            //Verifies that encoding can be determined from stream's BOM. Importantly, none is not permitted
            if (encoding == null)
            {
                Logger.Warn($"Unable to determine encoding for file {filename}. No BOM found, or unsupported BOM, please send only file encoded in UTF 8 with BOM to ensure proper handling of foreign characters. Aborting import");
                _messageContainer.Add(new FileImportMessage(MessageLevelEnum.Error, _translationContext.GetLabelFormat("Translations.Import.Errors", "InvalidEncoding", filename)));
                return false;
            }
            // Reached only when a BOM was recognised, so the encoding is known to be non-null
            // here.
            Logger.Info($"Encoding found for {filename} : {encoding.EncodingName}");
            return true;
        }
    }
}
