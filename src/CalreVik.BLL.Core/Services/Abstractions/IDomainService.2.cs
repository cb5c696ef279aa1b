/*
 * Domain access through the shared read, save, parameter-element and find-existing contracts. It
 * adds a database fetch with a forceReload flag, a fetch by a list of ids, the common domain,
 * physical deletes, and a label search in a given language.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.Abstractions
{
    public interface IDomainService : IFindExisting, IParameterElementService<Domain>, IDataReadService<Domain>, IDataSaveService<Domain>
    {
        Domain GetByIdFromDatabase(long id, bool allowNonExisting = false, bool forceReload = false);
        List<Domain> GetByIds(List<long> domainIds);
        void ClearCache();
        Domain GetCommonDomain();

        void DeletePhysical(Domain element);
        void DeleteListPhysical(IList<Domain> elements);

        IEnumerable<Domain> GetByLabel(string label, ILanguage language);
    }
}
