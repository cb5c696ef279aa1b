/*
 * Describes one tag: an optional category, name, description, picture key, color string, integer
 * priority and visibility. It also has creation, update and deletion audit fields and the
 * assignments that use the tag. Three user navigations and a category navigation sit beside the id
 * fields.
 */
using CalreVik.Framework.DAL.Types;
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TagsRecord Id={TagId}")]
    public class TagsRecord : IKeyedEntity, ILogicalDeleteEntity
    {
        public TagsRecord()
        {
            TagAssignments = new HashSet<TagAssignmentsRecord>();
        }

        public long TagId { get; set; }
        /// <summary>
        /// TagCategoryId is nullable, so a tag can exist without any category.
        /// </summary>
        public long? TagCategoryId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public string PictureKey { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// Priority is a plain int with no range enforced here, and it is zero on a new instance.
        /// </summary>
        public int Priority { get; set; }
        public bool Visible { get; set; }
        public System.DateTime CreationTime { get; set; }
        public long CreationUserId { get; set; }
        public DateTime? UpdateTime { get; set; }
        public long? UpdateUserId { get; set; }
        public DateTime? DeleteTime { get; set; }
        public long? DeleteUserId { get; set; }

        public virtual UsersRecord Users { get; set; }
        public virtual UsersRecord Users1 { get; set; }
        public virtual TagCategoriesRecord TagCategories { get; set; }
        public virtual UsersRecord Users2 { get; set; }
        public virtual ICollection<TagAssignmentsRecord> TagAssignments { get; set; }

        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return TagId == 0 ? (long?)null : TagId; }
        }
    }
}
