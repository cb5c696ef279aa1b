/*
 * Declares tag categories, tags and tag assignments to metadata, each with a lookup and a
 * get-or-create. A tag takes an optional category id and an assignment takes a tag id and a
 * metadata id, so those have to exist first.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface ITagCategorizationSeedingOperations {

        TagCategoriesRecord GetTagCategory(string internalName);

        TagsRecord GetTag(string internalName, long? tagCategoryId);

        TagAssignmentsRecord GetTagAssignment(long tagId, long metadataId);

        TagCategoriesRecord GetOrCreateTagCategory(string internalName, string internalDescription, int? displayOrder = null, bool visible = true);

        TagsRecord GetOrCreateTag(string internalName, string internalDescription, long? tagCategoryId, long userId, int priority = 0, bool visible = true);

        TagAssignmentsRecord GetOrCreateTagAssignment(long tagId, long metadataId, long userId);
    }

}
