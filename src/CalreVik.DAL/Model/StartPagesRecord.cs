/*
 * Describes a start page as an Area, Controller and Action triple, with a name, description,
 * visibility and default flags and an optional display order. It has no navigation properties, and
 * a zero key marks it unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("StartPagesRecord Id={StartPageId}")]
    public class StartPagesRecord : IKeyedEntity
    {
        public StartPagesRecord()
        {
        }

        public long StartPageId { get; set; }
        public string Area { get; set; }
        public string Controller { get; set; }
        public string Action { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDefault { get; set; }
        public int? DisplayOrder { get; set; }


        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            // 0 yields null and IsNew true; any other value, negative ones included, is returned
            // unchanged.
            get { return StartPageId == 0 ? (long?)null : StartPageId; }
        }
    }
}
