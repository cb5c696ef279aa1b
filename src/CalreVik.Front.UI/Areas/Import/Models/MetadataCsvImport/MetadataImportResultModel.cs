/*
 * Holds the outcome of a metadata CSV import for display: the imported file name, the target
 * language, the metadata type label, an overall status and the execution messages. Message
 * rendering goes through the factory passed to the base class.
 */
using CalreVik.BLL.Services.ImportExportCommon;
using CalreVik.BLL.Services.MetadataService.Import;
using CalreVik.Front.UI.Areas.Administration.Models.Language;
using CalreVik.Front.UI.Areas.Administration.Models.Metadata;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Helpers;

namespace CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport
{
    public class MetadataImportResultModel : ExecutionResultModelBase
    {
        public string ImportedFile { get; set; }

        public string TargetLanguage { get; set; }

        public string MetadataTypeLabel { get; set; }

        public MetadataImportResultModel(MessageModelFactory messageModelFactory) : base(messageModelFactory)
        {
        }

        /// <summary>
        /// Status is set after InnerLoad has processed the messages, so the status passed in here
        /// is the one left on the model.
        /// </summary>
        public void Load(string status, IMessageList messages)
        {
            InnerLoad(messages);
            Status = status;
        }
    }
}
