/*
 * Declares get-or-create of a delete type identified only by name.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {
    
    public interface IDeleteTypeSeedingOperations {
        DeleteTypesRecord GetOrCreateDeleteType(string name);
    }

}
