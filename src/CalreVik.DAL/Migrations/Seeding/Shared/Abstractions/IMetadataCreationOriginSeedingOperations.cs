/*
 * Declares get-or-create and lookup of metadata creation origins, keyed by internal name.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IMetadataCreationOriginSeedingOperations {

        MetadataCreationOriginsRecord GetOrCreateMetadataCreationOrigin(string internalName, string internalDescription);

        MetadataCreationOriginsRecord GetMetadataCreationOrigin(string internalName);

    }

}
