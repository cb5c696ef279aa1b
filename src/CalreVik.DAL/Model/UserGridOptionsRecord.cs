/*
 * Stores grid options for one user, metadata type and language, optionally within a domain, as a
 * single Parameters string.
 */
using CalreVik.Framework.DAL.Types;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("UserGridOptions Id={UserGridOptionId}")]
    public class UserGridOptionsRecord : IKeyedEntity
    {
        public long UserGridOptionId { get; set; }
        public long MetadataTypeId { get; set; }
        /// <summary>
        /// DomainId is the only nullable id here, so a row can carry no domain; the other three ids
        /// default to 0 when unset.
        /// </summary>
        public long? DomainId { get; set; }
        public long UserId { get; set; }
        public long LanguageId { get; set; }
        public string Parameters { get; set; }

        public virtual DomainsRecord Domain { get; set; }
        public virtual LanguagesRecord Language { get; set; }
        public virtual MetadataTypesRecord MetadataTypes { get; set; }
        public virtual UsersRecord Users { get; set; }

        #region IKeyedEntity method implementations

        public bool IsNew => EntityId.HasValue == false;

        public long? EntityId
        {
            get
            {
                // A UserGridOptionId of 0 gives a null EntityId and IsNew true.
                if (UserGridOptionId != 0)
                    return UserGridOptionId;
                return null;
            }
        }

        #endregion IKeyedEntity method implementations
    }
}
