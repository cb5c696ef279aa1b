/*
 * Contract for UserGridOption entities. It covers cached reads, saves, physical deletion by
 * entity, id or list, and lookups keyed on metadata type, user and optionally domain.
 */
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.Framework.IoC;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    [Contract]
    public interface IUserGridOptionService
    {
        IEnumerable<UserGridOption> GetAll();
        UserGridOption GetById(long id, bool allowNonExisting = false, bool forceReload = false);
        void ClearCache();

        void Save(UserGridOption userGridOption);
        void SaveList(IList<UserGridOption> userGridOptions);

        void DeletePhysical(UserGridOption userGridOption);
        void DeletePhysical(long userGridOptionId);
        void DeleteListPhysical(IList<UserGridOption> userGridOptions);

        /// <summary>
        /// domainId is nullable and the result is nullable, and takeNullDomainIdIfMissing defaults
        /// to false unless the caller sets it.
        /// </summary>
        UserGridOption? GetByMetadataTypeIdUserIdAndDomainId(long metadataTypeId, long userId, long? domainId, bool takeNullDomainIdIfMissing = false);

        /// <summary>
        /// The return type is a nullable List, so callers must handle null as well as an empty
        /// list.
        /// </summary>
        List<UserGridOption>? GetAllByMetadataTypeIdUserId(long metadataTypeId, long userId);
    }
}
