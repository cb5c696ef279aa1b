/*
 * Groups tags under a named category with a description, optional display order and a Visible
 * flag; the tag set starts empty and a zero key marks it unsaved.
 */
using CalreVik.Framework.DAL.Types;
using System.Collections.Generic;
using System.Diagnostics;

namespace CalreVik.DAL.Model
{
    [DebuggerDisplay("TagCategoriesRecord Id={TagCategoryId}")]
    public class TagCategoriesRecord : IKeyedEntity
    {
        public TagCategoriesRecord()
        {
            Tags = new HashSet<TagsRecord>();
        }

        public long TagCategoryId { get; set; }
        public string InternalName { get; set; }
        public string InternalDescription { get; set; }
        public int? DisplayOrder { get; set; }
        /// <summary>
        /// Visible is stored on the category and also on each TagsRecord, so the two flags are
        /// separate values.
        /// </summary>
        public bool Visible { get; set; }


        public virtual ICollection<TagsRecord> Tags { get; set; }


        public bool IsNew
        {
            get
            {
                return (EntityId == null);
            }
        }

        public long? EntityId
        {
            get { return TagCategoryId == 0 ? (long?)null : TagCategoryId; }
        }
    }
}
