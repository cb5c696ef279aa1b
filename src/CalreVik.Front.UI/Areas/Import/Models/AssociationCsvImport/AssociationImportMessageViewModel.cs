/*
 * Adapts an association import message for views. The base Load fills the common message fields.
 * The altered association and each conflicting association are then wrapped in link view models,
 * all built with the UriGenerator given to the constructor.
 */
using CalreVik.BLL.Services.Associations.Import;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.Front.UI.Areas.Administration.Models.UserGroupRole;
using CalreVik.Front.UI.Models.Shared.Messages;
using CalreVik.Front.UI.Models.Shared.Metadata.Association;

namespace CalreVik.Front.UI.Areas.Import.Models.AssociationCsvImport
{
	/// <summary>
	/// Represents an <see cref="AssociationImportMessage" /> available from the view layer
	/// </summary>
	public class AssociationImportMessageViewModel : FileImportMessageModel
	{
		/// <summary>
		/// Passed to every link view model this class creates.
		/// </summary>
		private readonly UriGenerator _uriGenerator;

		public AssociationSimpleViewWithLinkViewModel Association { get; set; }

		public List<AssociationSimpleViewWithLinkViewModel> ConflictingAssociation { get; set; }

		public AssociationImportMessageViewModel(UriGenerator uriGenerator)
		{
			_uriGenerator = uriGenerator;

			// Starts empty so views can enumerate it even when the message has no conflicts.
			ConflictingAssociation = new List<AssociationSimpleViewWithLinkViewModel>();
		}

		/// <summary>
		/// Load appends to ConflictingAssociation without clearing it, so calling Load twice on one
		/// instance accumulates conflict entries.
		/// </summary>
		public void Load(AssociationImportMessage metadataFileImportMessage)
		{
			base.Load(metadataFileImportMessage);

			// Association stays null when the message has no altered object.
			if (metadataFileImportMessage.AlteredObject is not null)
			{
				AssociationSimpleViewWithLinkViewModel associaitonSimpleViewWithLinkViewModel = new AssociationSimpleViewWithLinkViewModel(_uriGenerator);
				associaitonSimpleViewWithLinkViewModel.Load(metadataFileImportMessage.AlteredObject, null);

				Association = associaitonSimpleViewWithLinkViewModel;
			}

			// A null conflict collection is skipped, and an empty one adds nothing.
			if (metadataFileImportMessage.ConflictingObjects is not null)
			{
				foreach (var conflictingAssociaiton in metadataFileImportMessage.ConflictingObjects)
				{
					AssociationSimpleViewWithLinkViewModel associaitonSimpleViewWithLinkViewModel = new AssociationSimpleViewWithLinkViewModel(_uriGenerator);
					associaitonSimpleViewWithLinkViewModel.Load(conflictingAssociaiton, null);

					ConflictingAssociation.Add(associaitonSimpleViewWithLinkViewModel);
				}
			}
		}
	}
}
