/*
 * Holds what the view needs to report an association CSV import: the imported file, its target
 * language, the association definition label, and the status and messages of the run.
 */
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Front.UI.Models.Shared.Messages;

namespace CalreVik.Front.UI.Areas.Administration.Models.AssociationCsvImport
{
    public class AssociationImportResultModel: ExecutionResultModelBase
    {
        public string ImportedFile { get; set; }

        public string TargetLanguage { get; set; }

        public string AssociationDefinitionLabel { get; set; }

        #region Constructor

        public AssociationImportResultModel(MessageModelFactory messageModelFactory, Microsoft.AspNetCore.Http.IHttpContextAccessor httpContextAccessor) : base(messageModelFactory, httpContextAccessor)
        {

        }

        #endregion

        #region Methods
        /// <summary>
        /// Status is set after InnerLoad, so the status passed here is the one the model ends with,
        /// whatever InnerLoad does to it.
        /// </summary>
        public void Load(string status, IMessageList messages)
        {
            InnerLoad(messages);
            Status = status;
        }
        #endregion
    }
}
