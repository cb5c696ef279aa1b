/*
 * Creates Deletion records tied to a delete type looked up by its key and saves them through the
 * deletion service. It can save one deletion, optionally linked to a schedule execution, or a
 * batch of deletions keyed by metadata id.
 */
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;

namespace CalreVik.BLL.Services.RecycleBin
{
    public class DeletionManagementService : IDeletionManagementService
    {
        private readonly IDeleteTypeService _deleteTypeService;
        private readonly IDeletionService _deletionService;

        public DeletionManagementService(IDeleteTypeService deleteTypeService, IDeletionService deletionService)
        {
            _deleteTypeService = deleteTypeService;
            _deletionService = deletionService;
        }

        /// <summary>
        /// Resolves the delete type by key and builds one Deletion pointing at it and at the
        /// optional schedule execution. It saves that object and returns the same instance.
        /// </summary>
        public Deletion GenerateDeletion(string deletionTypeKey, long? scheduleExecutionId = null)
        {
            var metadataDeleteType = _deleteTypeService.GetByName(deletionTypeKey);

            var deletion = new Deletion
            {
                DeleteTypeId = metadataDeleteType.Id,
                ScheduleExecutionId = scheduleExecutionId,
            };

            _deletionService.Save(deletion);

            return deletion;
        }

        /// <summary>
        /// The delete type is looked up once for the whole batch, and each id gets its own Deletion
        /// with no schedule execution. A duplicate id makes Dictionary.Add throw before anything is
        /// saved. An empty list still calls SaveList, with an empty list.
        /// </summary>
        public Dictionary<long, Deletion> GenerateDeletionsForMetadataInstances(List<long> metadataIds, string deletionTypeKey)
        {
            var metadataDeleteType = _deleteTypeService.GetByName(deletionTypeKey);
            var deletionMapping = new Dictionary<long, Deletion>();

            foreach (var metadataId in metadataIds)
            {
                var deletion = new Deletion
                {
                    DeleteTypeId = metadataDeleteType.Id,
                };

                deletionMapping.Add(metadataId, deletion);
            }

            _deletionService.SaveList(deletionMapping.Values.ToList());

            return deletionMapping;
        }
    }
}
