/*
 * Finds a context by internal name or creates it, and keeps its display order in line with a
 * non-null value the caller passes.
 */
using System.Linq;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class ContextSeedingOperations : IContextSeedingOperations
{
    private readonly IContextsRecordRepository _contextRepository;

    public ContextSeedingOperations(IContextsRecordRepository contextsRecordRepository)
    {
        this._contextRepository = contextsRecordRepository;
    }

    public ContextsRecord  GetOrCreateContext(string internalName, int? displayOrder = null)
    {
        // All contexts are loaded and searched in memory by InternalName.
        var allContexts = _contextRepository.GetAll();
        if (!allContexts.Any(i => i.InternalName == internalName))
        {
            var newContext = new ContextsRecord()
            {
                InternalName = internalName,
                DisplayOrder = displayOrder,
            };
            _contextRepository.Save(newContext);
            return newContext;
        }

        var context = allContexts.First(i => i.InternalName == internalName);
        // A null displayOrder leaves the stored order as it is. The context is saved again only
        // when the given value differs, so repeated seeding with the same order writes nothing.
        if(displayOrder.HasValue && displayOrder != context.DisplayOrder){
            context.DisplayOrder = displayOrder;
            _contextRepository.Save(context);
        }
        return context;
    }
}
