/*
 * Turns an IMessage into the view model that matches its runtime type. Metadata and association
 * import messages get models built with the URI generator, and the metadata model also gets the
 * field value evaluator. File import messages get a FileImportMessageModel, and every other
 * message gets a plain ExecutionMessageModel. ExecutionMessagesListModel calls GetModel for each
 * message it adds.
 */
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Meta.Import;
using CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport;
using CalreVik.Front.UI.Areas.Import.Models.MetadataCsvImport;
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

	    /// <summary>
	    /// The switch tests the cases from top to bottom and takes the first match. If a message
	    /// matches more than one listed type, the earlier case wins.
	    /// </summary>
	    public ExecutionMessageModel GetModel(IMessage message)
	    {
		    ExecutionMessageModel model;
		    switch (message)
		    {
			    case MetadataImportMessage metadataImportMessage:
				    model = new MetadataImportMessageModel(_uriGenerator, _fieldValueEvaluator);
				    ((MetadataImportMessageModel)model).Load(metadataImportMessage);
				    break;
				case AssociationImportMessage associationImportMessage:
					model = new AssociationImportMessageViewModel(_uriGenerator);
					((AssociationImportMessageViewModel)model).Load(associationImportMessage);
					break;
				case FileImportMessage fileImportMessage:
					model = new FileImportMessageModel();
					((FileImportMessageModel)model).Load(fileImportMessage);
					break;
				// Any type not listed above, including unknown IMessage implementations, gets only
				// the common text, level and time.
				default:
				    model = new ExecutionMessageModel();
				    model.Load(message);
				    break;
		    }
		    return model;
	    }
    }
}
