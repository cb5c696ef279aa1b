/*
 * Shapes one message from an association file import for display. It extends the shared file
 * import message model with a linked view of the association that the import changed, plus linked
 * views of any associations in conflict with it. A URI generator given at construction is passed
 * to every linked view so that each one can build its link.
 */
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.BLL.Services.ImportExportCommon;
using System.Collections.Generic;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;

namespace CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport
{
    public class AssociationImportMessageViewModel : FileImportMessageModel
    {
        private readonly UriGenerator _uriGenerator;

        /// <summary>
        /// The base Load fills the shared message fields first. The association-specific parts are
        /// then added on top.
        /// </summary>
        public void Load(AssociationImportMessage metadataFileImportMessage)
        {
            base.Load(metadataFileImportMessage);

            if (metadataFileImportMessage.AlteredObject != null)
            {
                AssociationSimpleViewWithLinkViewModel associationViewModel = new AssociationSimpleViewWithLinkViewModel(_uriGenerator);
                associationViewModel.Load(metadataFileImportMessage.AlteredObject, null);
                Association = associationViewModel;
            }
            // When ConflictingObjects is null the list stays as the empty one from the
            // constructor. Each conflict gets its own view model, and all of them share the same
            // URI generator and get null as the second Load argument.
            if (metadataFileImportMessage.ConflictingObjects != null)
            {
                foreach (AssociationInstance assoc in metadataFileImportMessage.ConflictingObjects)
                {
                    AssociationSimpleViewWithLinkViewModel associationViewModel = new AssociationSimpleViewWithLinkViewModel(_uriGenerator);
                    associationViewModel.Load(assoc, null);
                    ConflictingAssociation.Add(associationViewModel);
                }
            }
        }

        public AssociationImportMessageViewModel(UriGenerator uriGenerator)
        {
            _uriGenerator = uriGenerator;
            // ConflictingAssociation is created here so that Load can add to it without a null
            // check.
            ConflictingAssociation = new List<AssociationSimpleViewWithLinkViewModel>();
        }

        public AssociationSimpleViewWithLinkViewModel Association { get; set; }

        public List<AssociationSimpleViewWithLinkViewModel> ConflictingAssociation { get; set; }
    }
}
