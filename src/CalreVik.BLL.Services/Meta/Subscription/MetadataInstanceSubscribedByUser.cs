/*
 * Identifies one subscriber notification as a combination of a user, a metadata instance, an event
 * type and the parent or source instance, so that duplicate notifications can be compared.
 * Equality looks only at the user id, the event type and the Id of each of the two instances, not
 * at the instance objects. A null instance is treated as a null Id, so two records that both lack
 * a parent or source still compare equal.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.Subscription
{
    public class MetadataInstanceSubscribedByUser : IEquatable<MetadataInstanceSubscribedByUser>
    {
        public long UserId { get; set; }
        public MetadataInstance MetadataInstance { get; set; }
        public MetadataEventType MetadataEventType { get; set; }
        public MetadataInstance MetadataParentOrSource { get; set; }

        /// <summary>
        /// Each instance is compared by Id through static object.Equals, so two null Ids count as
        /// equal. For example, same user, same instance Id 5, both parents null and both
        /// MetadataUpdated gives true.
        /// </summary>
        public bool Equals(MetadataInstanceSubscribedByUser other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (
                UserId == other.UserId &&
                Equals(MetadataInstance?.Id, other.MetadataInstance?.Id) &&
                Equals(MetadataParentOrSource?.Id, other.MetadataParentOrSource?.Id) &&
                Equals(MetadataEventType, other.MetadataEventType)
            )
            {
                return true;
            }

            return false;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived class never equals
            // a base-class instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((MetadataInstanceSubscribedByUser)obj);
        }

        public override int GetHashCode()
        {
            // Mixes UserId and the two instance hashes with the multiplier 397; unchecked lets the
            // products wrap on overflow instead of throwing. A null instance contributes 0.
            unchecked
            {
                var hashCode = UserId.GetHashCode();
                hashCode = (hashCode * 397) ^ (MetadataInstance != null ? MetadataInstance.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (MetadataParentOrSource != null ? MetadataParentOrSource.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
