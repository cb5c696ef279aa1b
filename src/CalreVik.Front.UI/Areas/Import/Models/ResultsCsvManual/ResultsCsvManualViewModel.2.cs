/*
 * Carries the page data for the manual CSV import results screen: the active menu, the title, and
 * four flags that say whether the user may see the data quality, association, metadata and
 * metadata translation imports.
 */
using CalreVik.Front.BLL.MVC.Models;

namespace CalreVik.Front.UI.Areas.Import.Models.ResultsCsvManual
{
    public class ResultsCsvManualViewModel : CalreVikViewModelBase
    {
        public string ActiveMenu { get; set; }

        public string Title { get; set; }

        public bool HaveRightForDataQualityImport { get; set; }

        public bool HaveRightForAssociationImport { get; set; }

        public bool HaveRightForMetadataImport { get; set; }

        public bool HaveRightForMetadataTranslation { get; set; }

        public ResultsCsvManualViewModel()
        {
        }

        /// <summary>
        /// The permission arguments come in the order metadata, association, data quality,
        /// translation. This differs from the order in which the properties are declared, so
        /// callers must follow the parameter list.
        /// </summary>
        internal void Load(bool userHaveRightMetadataImport, bool userHaveRightAssociationImport, bool userHaveRightDataQualityImport,
            bool userHaveRightForMetadataTranslation, string activeMenu, string title)
        {
            HaveRightForMetadataImport = userHaveRightMetadataImport;
            HaveRightForAssociationImport = userHaveRightAssociationImport;
            HaveRightForDataQualityImport = userHaveRightDataQualityImport;
            HaveRightForMetadataTranslation = userHaveRightForMetadataTranslation;
            ActiveMenu = activeMenu;
            Title = title;
        }
    }
}
