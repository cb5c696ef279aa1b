/*
 * Pairs one state with one metadata visibility option by their ids, with navigation properties to
 * both; its own key decides whether the pair is new.
 */
using System.Diagnostics;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("StatesMetadataVisibilityOptionsRecord Id={StatesMetadataVisibilityOptionId}")]
    public class StatesMetadataVisibilityOptionsRecord : IKeyedEntity
    {
        public long StatesMetadataVisibilityOptionId { get; set; }
        public long StateId { get; set; }
        public long MetadataVisibilityOptionId { get; set; }

        public virtual MetadataVisibilityOptionsRecord MetadataVisibilityOptions { get; set; }
        public virtual StatesRecord States { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            // For example, a pair with key 0 reports IsNew true even when StateId and
            // MetadataVisibilityOptionId are already set.
            get { return StatesMetadataVisibilityOptionId == 0 ? (long?)null : StatesMetadataVisibilityOptionId; }
        }
    }
}
