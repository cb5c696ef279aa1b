/*
 * Repository contract for metadata comment records. It adds the deletable-entity read interface,
 * lookup by id, an answer count per parent comment, and a paged criteria query.
 */
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.Framework.Criteria.Criteria;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions;

public interface IMetadataCommentsRecordRepository : IReadDataRepository<MetadataCommentsRecord>, ICreateUpdateDataRepository<MetadataCommentsRecord>, IReadDeletableEntityRepository<MetadataCommentsRecord>
{
    MetadataCommentsRecord GetById(long id);

    /// <summary>
    /// notDeletedOnly defaults to true, so a call passing only parentId uses that setting.
    /// </summary>
    int CountAnswers(long parentId, bool notDeletedOnly = true);

    /// <summary>
    /// Takes the comment criteria together with a separate PaginationCriteria from the framework.
    /// </summary>
    IEnumerable<MetadataCommentsRecord> GetByCriteria(MetadataCommentsCriteria metadataCommentsCriteria, PaginationCriteria pagination);
}
