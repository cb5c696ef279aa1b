/*
 * Synonym store combining the shared read, save, parameter-element and find-existing contracts
 * with cache clearing, a listing of non-deleted synonyms, and physical deletes by entity, id or
 * list.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions.Common;
using System.Collections.Generic;

namespace CalreVik.BLL.Core.Services.AISearch
{
    public interface ISynonymService : IDataReadService<Synonym>,
                                       IDataSaveService<Synonym>,
                                       IParameterElementService<Synonym>,
                                       IFindExisting
    {

        void ClearCache();

        IEnumerable<Synonym> GetAllNonDeleted(bool includeNotApplicable = false);

        void DeletePhysical(Synonym synonym);

        void DeletePhysical(long synonymId);

        void DeleteListPhysical(IList<Synonym> synonyms);
    }
}
