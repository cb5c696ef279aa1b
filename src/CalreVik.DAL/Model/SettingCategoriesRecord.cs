/*
 * Groups setting definitions under one category with a name, description and optional display
 * order. The definitions set starts empty, and a zero key marks an unsaved category.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("SettingCategoriesRecord Id={SettingCategoryId}")]
    public class SettingCategoriesRecord : IKeyedEntity
    {
        public SettingCategoriesRecord()
        {
            SettingDefinitions = new HashSet<SettingDefinitionsRecord>();
        }

        public long SettingCategoryId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        /// <summary>
        /// DisplayOrder is nullable, so a category may have no order value at all; any sorting must
        /// decide where null values go.
        /// </summary>
        public int? DisplayOrder { get; set; }


        public virtual ICollection<SettingDefinitionsRecord> SettingDefinitions { get; set; }


        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return SettingCategoryId == 0 ? (long?)null : SettingCategoryId; }
        }
    }
}
