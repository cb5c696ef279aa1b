/*
 * Copies the four allow flags of an IMetadataRight (read, edition, extended edition, delete) into
 * plain booleans for the view.
 */
using CalreVik.BLL.Core.Entities.Security.Associations;

namespace CalreVik.Front.UI.Models.Shared.Metadata
{
    public class MetadataRightViewModel
    {
        public bool Read { get; set; }
        public bool Edit { get; set; }
        public bool EditExtended { get; set; }
        public bool Delete { get; set; }

        /// <summary>
        /// True only when all four rights are false; any single granted right makes it false.
        /// </summary>
        public bool AllRightDisable
        {
            get { return !Read && !EditExtended && !Edit && !Delete; }
        }

        public void Load(IMetadataRight metadataRights)
        {
            Read = metadataRights.AllowRead;
            Edit = metadataRights.AllowEdition;
            EditExtended = metadataRights.AllowExtendedEdition;
            Delete = metadataRights.AllowDelete;
        }
    }
}
