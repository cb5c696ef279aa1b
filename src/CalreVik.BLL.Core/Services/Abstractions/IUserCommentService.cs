/*
 * Contract for UserComment entities. It offers reads by id or metadata, saves and physical
 * deletes, bulk save, and paged queries that filter by metadata or association, a creation-date
 * window, top-level only, parent comment or content text. Each paged query takes a
 * PaginationCriteria object, while the id-based lookups do not.
 */
using CalreVik.BLL.Core.Entities.UserComments;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserCommentService
    {
        IEnumerable<UserComment> GetAll();
        /// <summary>
        /// allowNonExisting defaults to true here, yet the return type is not marked nullable.
        /// </summary>
        UserComment GetById(long id, bool allowNonExisting = true);

        /// <summary>
        /// excludeDeleted defaults to true, so a call with only the id list passes true.
        /// </summary>
        List<UserComment> GetByMetadataIds(List<long> metadataIds, bool excludeDeleted = true);

        List<UserComment> GetForMetadataAndDeletionId(long metadataId, long deletionId);

        void Save(UserComment userComment);
        void SaveList(IList<UserComment> userComments);
        void DeletePhysical(UserComment userComment);
        void DeleteListPhysical(IList<UserComment> userComments);

        int CountAnswers(long parentId);

        /// <summary>
        /// metadataId, associationId and both date bounds are nullable, so each filter can be left
        /// unset; onlyTopLevel and paginationCriteria are always required.
        /// </summary>
        IEnumerable<UserComment> GetForMetadataOrAssociation(long? metadataId, long? associationId, DateTime? minimalCreationDate, DateTime? maximalCreationTime, bool onlyTopLevel, PaginationCriteria paginationCriteria);

        IEnumerable<UserComment> GetAnswers(long parentId, PaginationCriteria paginationCriteria);

        IEnumerable<UserComment> SearchComment(long? metadataId, long? associationId, DateTime? minimalCreationDate, DateTime? maximalCreationTime, bool onlyTopLevel, string content,
            long? userCreated, PaginationCriteria paginationCriteria);

        void BulkSaveList(IList<UserComment> userComments);
    }
}
