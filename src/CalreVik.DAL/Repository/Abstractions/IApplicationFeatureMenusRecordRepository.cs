/*
 * Repository contract for records that link an application feature to a menu, adding id lookups
 * and association queries to the shared read and create/update operations.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
using System.Collections.Generic;

namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IApplicationFeatureMenusRecordRepository : IReadDataRepository<ApplicationFeatureMenusRecord>, ICreateUpdateDataRepository<ApplicationFeatureMenusRecord>
    {
        ApplicationFeatureMenusRecord GetById(long id);
        /// <summary>
        /// Needs both ids and returns a single record for that one feature–menu pair.
        /// </summary>
        ApplicationFeatureMenusRecord GetAssociation(long featureId, long menuId);
        /// <summary>
        /// Both ids are nullable, so either one can be passed as null; the result is a list.
        /// </summary>
        List<ApplicationFeatureMenusRecord> GetByFeatureIdOrMenuId(long? featureId, long? menuId);
    }
}
