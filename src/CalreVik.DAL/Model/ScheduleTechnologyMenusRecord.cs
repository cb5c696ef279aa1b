/*
 * Links one menu to one schedule technology through MenuId and ScheduleTechnologyId, with a
 * navigation property for each; its own key, ScheduleTechnologyMenuId, decides IsNew.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("ScheduleTechnologyMenusRecord Id={ScheduleTechnologyMenuId}")]
    public class ScheduleTechnologyMenusRecord : IKeyedEntity
    {
        public long ScheduleTechnologyMenuId { get; set; }
        public long MenuId { get; set; }
        public long ScheduleTechnologyId { get; set; }

        public virtual MenusRecord Menus { get; set; }
        public virtual ScheduleTechnologiesRecord ScheduleTechnologies { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            // Zero counts as no key: 0 gives null and IsNew true, while 15 gives 15 and IsNew
            // false.
            get { return ScheduleTechnologyMenuId == 0 ? (long?)null : ScheduleTechnologyMenuId; }
        }
    }
}
