/*
 * Stores a named synonym entry whose Values are kept in one string. It has an Applied flag, an
 * optional display order, and creation, update and deletion audit fields linked to three user
 * navigations.
 */
using System;
using CalreVik.Framework.DAL.Types;

namespace CalreVik.DAL.Model
{
    public class SynonymsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public SynonymsRecord()
        {
        }

        public long SynonymId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        /// <summary>
        /// Values is a single string, so any split into separate entries happens outside this type.
        /// </summary>
        public string Values { get; set; }
        public bool Applied { get; set; }
        public int? DisplayOrder { get; set; }
        public System.DateTime CreationTime { get; set; }
        /// <summary>
        /// CreationUserId is nullable even though CreationTime is not.
        /// </summary>
        public long? CreationUserId { get; set; }
        public DateTime? UpdateTime { get; set; }
        public long? UpdateUserId { get; set; }
        public DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }

        public virtual UsersRecord CreationUser { get; set; }
        public virtual UsersRecord UpdateUser { get; set; }
        public virtual UsersRecord DeleteUser { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return SynonymId == 0 ? (long?)null : SynonymId; }
        }
    }
}
