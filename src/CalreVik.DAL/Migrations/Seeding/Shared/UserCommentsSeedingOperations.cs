/*
 * Creates a user comment on a metadata instance during seeding unless an identical one already
 * exists. GetOrCreateUserComment looks for a comment matching all five inputs and saves a new
 * MetadataCommentsRecord only when none is found, so reruns with the same values return the stored
 * comment.
 */
using CalreVik.Framework.Criteria;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class UserCommentsSeedingOperations : Abstractions.IUserCommentsSeedingOperations
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        private readonly IMetadataCommentsRecordRepository _metadataCommentsRecordRepository;

        public UserCommentsSeedingOperations(IMetadataCommentsRecordRepository metadataCommentsRecordRepository)
        {
            _metadataCommentsRecordRepository = metadataCommentsRecordRepository;
        }

        /// <summary>
        /// parentId defaults to null for a comment without a parent; pass an existing comment's id
        /// to attach the new one under it through MetadataCommentParentId.
        /// </summary>
        public MetadataCommentsRecord GetOrCreateUserComment(long metadataInstanceId, string content, long creationUserId, DateTime creationDate, long? parentId = default)
        {
            var userComment = GetUserComment(metadataInstanceId, content, creationUserId, creationDate, parentId);
            if (userComment is null)
            {
                userComment = new MetadataCommentsRecord
                {
                    Content = content,
                    MetadataId = metadataInstanceId,
                    CreationUserId = creationUserId,
                    CreationTime = creationDate,
                    MetadataCommentParentId = parentId
                };

                // SAVE ENTITY IN DATABASE
                _metadataCommentsRecordRepository.Save(userComment);
                // The id is read after Save, so it is the value the repository assigned to the new
                // record.
                Logger.Debug($"Creation of new user comment {userComment.MetadataCommentId}");
            }

            return userComment;
        }

        /// <summary>
        /// A match needs the same metadata id, content, creation user, parent id and an exact
        /// creation time (DateTime.Compare returning 0). A change to any of them, even a tick in
        /// the time, makes GetOrCreateUserComment create another comment. When several match, the
        /// first of the list is returned.
        /// </summary>
        private MetadataCommentsRecord? GetUserComment(long metadataInstanceId, string content, long creationUserId, DateTime creationDate, long? parentId)
        {
            return _metadataCommentsRecordRepository.GetList(pred: m => m.MetadataId == metadataInstanceId && content == m.Content
                                                        && m.CreationUserId == creationUserId
                                                        && DateTime.Compare(creationDate, m.CreationTime) == 0
                                                        && m.MetadataCommentParentId == parentId).FirstOrDefault();
        }
    }
}
