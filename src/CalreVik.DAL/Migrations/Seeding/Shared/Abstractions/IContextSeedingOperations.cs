/*
 * Declares get-or-create of a context by internal name, with an optional display order.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IContextSeedingOperations {

        ContextsRecord GetOrCreateContext(string internalName, int? displayOrder = null);
    }

}
