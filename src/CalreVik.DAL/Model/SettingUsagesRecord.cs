/*
 * Names one setting usage with a description and optional display order, and lists the setting
 * definitions that refer to it by SettingUsageId; a zero key means unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("SettingUsagesRecord Id={SettingUsageId}")]
    public class SettingUsagesRecord : IKeyedEntity
    {
        public SettingUsagesRecord()
        {
            // Created empty so that definitions can be added without a null check.
            SettingDefinitions = new HashSet<SettingDefinitionsRecord>();
        }

        public long SettingUsageId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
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
            get { return SettingUsageId == 0 ? (long?)null : SettingUsageId; }
        }
    }
}
