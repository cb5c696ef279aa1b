using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Front.UI.Models.Shared.Messages;

namespace CalreVik.Front.UI.Areas.Administration.Models.Translations
{
    /// <summary>
    /// Import result for translations.
    /// </summary>
    public class TranslationImportResultModel : ExecutionResultModelBase
    {
        /// <summary>
        /// File imported
        /// </summary>
        public string ImportedFile { get; set; }

        /// <summary>
        /// Target language
        /// </summary>
        public string TargetLanguage { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="messageModelFactory">factory to build message view models</param>
        public TranslationImportResultModel(MessageModelFactory messageModelFactory) : base(messageModelFactory)
        { }

        /// <summary>
        /// Define the import results.
        /// </summary>
        /// <param name="status">status operation</param>
        /// <param name="messages">List of messages</param>
        public void SetImportResult(string status, IMessageList messages)
        {
            // Messages are loaded before the status is set so the status passed here is the one
            // that remains.
            InnerLoad(messages);
            Status = status;
        }
    }
}
