/*
 * Holds the outcome of a field operation: its name and ids, a portal-menu reload flag and a status
 * enum.
 */
namespace CalreVik.BLL.Services.Meta.Fields
{
    public class FieldManagementResult
    {
        public string FieldName { get; set; }

        public long? FieldId { get; set; }
        
        public long? FieldCategoryId { get; set; }

        public bool ReloadPortalMenu { get; set; }

        public FieldManagementResultEnum FieldManagementResultEnum { get; set; }

        /// <summary>
        /// Computed from the enum's ToString on each read, so it always matches
        /// FieldManagementResultEnum.
        /// </summary>
        public string Result => this.FieldManagementResultEnum.ToString();
    }
}
