/*
 * Declares creating a metadata instance of a type from field values and a user, and finding one by
 * main label.
 */
using CalreVik.DAL.Model;
using System.Collections.Generic;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Abstractions {

    public interface IMetadataInstanceSeedingOperations {

        MetadataRecord CreateMetadataInstance(long metadataTypeId, List<FieldValuesRecord> fieldValues, UsersRecord user, bool fillUpdateInfos = false);

        MetadataRecord GetMetadataInstance(long metadataTypeId, string mainLabel);

    }

}
