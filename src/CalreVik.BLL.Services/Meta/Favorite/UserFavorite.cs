/*
 * Gives favorites value equality. Two favorites are equal when they have the same user, the same
 * instance id, the same parent-or-source id and the same event type. Equals(object) also requires
 * the exact same runtime type, so an instance of a subclass never equals a UserFavorite.
 * GetHashCode mixes UserId with the hash codes of the MetadataInstance and MetadataParentOrSource
 * objects using the multiplier 397. It leaves out MetadataEventType.
 */
using System;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.BLL.Services.Meta.Favorite
{
    public class UserFavorite : IEquatable<UserFavorite>
    {
        public long UserId { get; set; }
        public CalreVik.BLL.Core.Entities.Meta.MetadataInstance MetadataInstance { get; set; }
        public MetadataEventType MetadataEventType { get; set; }
        public CalreVik.BLL.Core.Entities.Meta.MetadataInstance MetadataParentOrSource { get; set; }
        public bool Equals(UserFavorite other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (UserId == other.UserId)
            {
                // Comparing the nullable ids treats a missing instance and an instance without an
                // id alike, and two of those compare as equal.
                if (Equals(MetadataInstance?.Id, other.MetadataInstance?.Id))
                {
                    if (Equals(MetadataParentOrSource?.Id, other.MetadataParentOrSource?.Id))
                    {
                        return Equals(MetadataEventType, other.MetadataEventType);
                    }
                }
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

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((UserFavorite)obj);
        }
        public override int GetHashCode()
        {
            return (UserId.GetHashCode() * 397 ^ (MetadataInstance != null ? MetadataInstance.GetHashCode() : 0)) * 397 ^ (MetadataParentOrSource != null ? MetadataParentOrSource.GetHashCode() : 0);
        }

    }
}
