/*
 * Declares get-or-create of a metadata comment with an author, a creation date and an optional
 * parent id.
 */
using CalreVik.DAL.Model;
using System;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IUserCommentsSeedingOperations {

        MetadataCommentsRecord GetOrCreateUserComment(long metadataInstanceId, string content, long creationUserId, DateTime creationDate, long? parentId = null);

    }

}
