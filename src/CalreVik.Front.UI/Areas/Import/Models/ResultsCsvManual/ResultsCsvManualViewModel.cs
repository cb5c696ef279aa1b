using CalreVik.Front.BLL.MVC.Models;
using CalreVik.Front.UI.Models.Shared;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual
{
    /// <summary>
    /// Class model du view Results de l'import CSV manuel
    /// </summary>
    public class ResultsCsvManualViewModel : CalreVikViewModelBase
    {

        /// <summary>
        /// Rights, menu and title stay false or null until Load is called.
        /// </summary>
        public ResultsCsvManualViewModel(IHttpContextAccessor httpContextAccessor) : base(httpContextAccessor)
        {
        }

        /// <summary>
        /// Permet d'identifier le menu actif.
        /// </summary>
        public string ActiveMenu { get; set; }

        /// <summary>
        /// Titre de la page
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Donne l'information si l'utilisateur connecté possede le droit pour les imports de DataQuality
        /// </summary>
        public bool HaveRightForDataQualityImport { get; set; }

        /// <summary>
        /// Donne l'information si l'utilisateur connecté possede le droit pour les imports des associations
        /// </summary>
        public bool HaveRightForAssociationImport { get; set; }

        /// <summary>
        /// Donne l'information si l'utilisateur connecté possede le droit pour les imports des metadonnées
        /// </summary>
        public bool HaveRightForMetadataImport { get; set; }

        /// <summary>
        /// Donne l'information si l'utilisateur connecté possede le droit pour les import des traductions des métadonnées
        /// </summary>
        public bool HaveRightForMetadataTranslation { get; set; }

        /// <summary>
        /// Load the data to the model
        /// </summary>
        /// <param name="userHaveRightMetadataImport">Donne l'information que l'utilisateur possede le droit d'import des metadonnées</param>
        /// <param name="userHaveRightAssociationImport">Donne l'information que l'utilisateur possede le droit d'import des associations</param>
        /// <param name="userHaveRightDataQualityImport">Donne l'information que l'utilisateur possede le droit d'import de DataQuality</param>
        /// <param name="userHaveRightForMetadataTranslation">Donne l'information que l'utilisateur possede le droit d'import des traductions des métadonnées</param>
        /// <param name="activeMenu">Le menu actuellement actif</param>
        /// <param name="title">TItre du menu</param>
        internal void Load(bool userHaveRightMetadataImport, bool userHaveRightAssociationImport, bool userHaveRightDataQualityImport, bool userHaveRightForMetadataTranslation, string activeMenu, string title)
        {
            // Only copies the values. The rights are decided by the caller, and each flag maps to
            // one import type.
            this.HaveRightForMetadataImport = userHaveRightMetadataImport;
            this.HaveRightForAssociationImport = userHaveRightAssociationImport;
            this.HaveRightForDataQualityImport = userHaveRightDataQualityImport;
            this.HaveRightForMetadataTranslation = userHaveRightForMetadataTranslation;
            this.ActiveMenu = activeMenu;
            this.Title = title;
        }
    }
}
