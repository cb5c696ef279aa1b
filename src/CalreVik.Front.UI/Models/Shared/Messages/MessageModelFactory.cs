/*
 * Turns an IMessage into the view model that renders it, choosing by the message's runtime type.
 * Metadata import messages get a model that needs both the URI generator and the field value
 * evaluator. Association import messages get one that needs only the URI generator, and file
 * import messages one that needs neither. Any other message falls back to a plain
 * ExecutionMessageModel. The two dependencies are taken once in the constructor and shared by
 * every model the factory creates.
 */
using CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.FileSystem.FileImport.Message;

namespace CalreVik.Front.UI.Models.Shared.Messages
{
    public class MessageModelFactory
    {
        private readonly UriGenerator _uriGenerator;
        private readonly IFieldValueEvaluator _fieldValueEvaluator;

        public MessageModelFactory(UriGenerator uriGenerator, IFieldValueEvaluator fieldValueEvaluator)
        {
            _uriGenerator = uriGenerator;
            _fieldValueEvaluator = fieldValueEvaluator;
        }

        public ExecutionMessageModel GetModel(IMessage message)
        {
            ExecutionMessageModel model;

            // The type tests run in this order and the first match wins, so a message that passes
            // more than one test gets the earliest branch's model.
            if (message is MetadataImportMessage metadataImportMessage)
            {
                var metadataImportModel = new MetadataImportMessageModel(_uriGenerator, _fieldValueEvaluator);
                metadataImportModel.Load(metadataImportMessage);
                model = metadataImportModel;
            }
            else if (message is AssociationImportMessage associationImportMessage)
            {
                var associationImportModel = new AssociationImportMessageViewModel(_uriGenerator);
                associationImportModel.Load(associationImportMessage);
                model = associationImportModel;
            }
            else  if (message is FileImportMessage)
            {
                var fileImportModel = new FileImportMessageModel();
                fileImportModel.Load((FileImportMessage)message);
                model = fileImportModel;
            }
            else
            {
                // Fallback for any message type not matched above: only the base model's Load is
                // applied.
                model = new ExecutionMessageModel();
                model.Load(message);
            }

            return model;
        }
    }
}
