/*
 * Creates and looks up metadata instances during seeding. CreateMetadataInstance saves a new
 * MetadataRecord, then reads its MetadataId, stamps it on every supplied field value, and saves
 * those values as one list. GetMetadataInstance finds an undeleted record of a given type whose
 * main-label field value equals a given string. Both methods use only the two repositories
 * injected at construction.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    public class MetadataInstanceSeedingOperations : IMetadataInstanceSeedingOperations
    {
        public readonly IFieldValuesRecordRepository _fieldValuesRecordRepository;
        private readonly IMetadataRecordRepository _metadataRecordRepository;

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public MetadataInstanceSeedingOperations
        (
            IMetadataRecordRepository metadataRecordRepository
            , IFieldValuesRecordRepository fieldValuesRecordRepository
        )
        {
            _fieldValuesRecordRepository = fieldValuesRecordRepository;
            _metadataRecordRepository = metadataRecordRepository;
        }

        /// <summary>
        /// Creation time and user are always set. Update time and user are set only when
        /// fillUpdateInfos is true and otherwise keep their defaults. An empty fieldValues list
        /// still produces a saved MetadataRecord.
        /// </summary>
        public MetadataRecord CreateMetadataInstance(long metadataTypeId,
            List<FieldValuesRecord> fieldValues, UsersRecord user, bool fillUpdateInfos = false)
        {
            var metadataRecord = new MetadataRecord();
            metadataRecord.MetadataTypeId = metadataTypeId;
            metadataRecord.CreationTime = DateTime.UtcNow;
            metadataRecord.CreationUserId = user.UserId;
            if (fillUpdateInfos)
            {
                metadataRecord.UpdateTime = DateTime.UtcNow;
                metadataRecord.UpdateUserId = user.UserId;
            }

            // Must run before the loop below, because the loop copies metadataRecord.MetadataId
            // from the record after this save.
            _metadataRecordRepository.Save(metadataRecord);

            foreach (var fieldValue in fieldValues)
            {
                // Replaces any MetadataId the caller had already set on the field value.
                fieldValue.MetadataId = metadataRecord.MetadataId;
            }

            _fieldValuesRecordRepository.SaveList(fieldValues);

            Logger.Debug("Created metadata instance " + metadataRecord.MetadataId);
            return metadataRecord;
        }

        /// <summary>
        /// Returns null when nothing matches. If several undeleted records of the type share the
        /// label, the one GetList yields first is returned.
        /// </summary>
        public MetadataRecord GetMetadataInstance(long metadataTypeId, string mainLabel)
        {
            return _metadataRecordRepository.GetList(
                    m =>
                        m.FieldValues.Any(f => f.Fields.IsMainLabel && f.Value == mainLabel) && m.MetadataTypeId == metadataTypeId &&
                        m.DeleteTime == null)
                .FirstOrDefault();
        }
    }
}
