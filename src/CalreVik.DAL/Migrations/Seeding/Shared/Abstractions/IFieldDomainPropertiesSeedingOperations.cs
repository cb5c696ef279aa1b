/*
 * Declares get-or-create of field domain properties from a value list id, an optional domain id
 * and a field id.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IFieldDomainPropertiesSeedingOperations {

        FieldDomainPropertiesRecord GetOrCreateFieldDomainProperties(long valueListId, long? domainId, long fieldId);
    }

}
