using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared
{
    /// <summary>
    /// Represents a public class DeleteTypeSeedingOperations.
    /// </summary>
    /// <seealso cref="IDeleteTypeSeedingOperations" />
    public class DeleteTypeSeedingOperations : IDeleteTypeSeedingOperations
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The delete types record repository
        /// </summary>
        private readonly IDeleteTypesRecordRepository _deleteTypesRecordRepository;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteTypeSeedingOperations"/> class.
        /// </summary>
        /// <param name="deleteTypesRecordRepository">The delete types record repository.</param>
        public DeleteTypeSeedingOperations(IDeleteTypesRecordRepository deleteTypesRecordRepository)
        {
            _deleteTypesRecordRepository = deleteTypesRecordRepository;
        }

        /// <summary>
        /// Gets or creates a delete type.
        /// </summary>
        /// <param name="name">The delete type name.</param>
        /// <returns></returns>
        public DeleteTypesRecord GetOrCreateDeleteType(string name)
        {
            // Lookup is by name only, so calling this again with the same name reuses the existing
            // record and creates no duplicate.
            var deleteType = GetDeleteType(name);
            if (deleteType == null)
            {
                deleteType = new DeleteTypesRecord
                {
                    InternalName = name
                };
                _deleteTypesRecordRepository.Save(deleteType);
                // The id is logged after Save, which is expected to have assigned it.
                Logger.Info($"Created DeleteTypesRecord with id {deleteType.EntityId}");

            }

            return deleteType;
        }

        /// <summary>
        /// Returns null when no delete type has this name.
        /// </summary>
        public DeleteTypesRecord GetDeleteType(string name)
        {
            return _deleteTypesRecordRepository.GetByName(name);
        }
    }
}
