/*
 * Returns the impact analysis whose internal description matches, and creates and saves one with
 * empty content when none does. Matching uses the description alone. The metadata id, publish flag
 * and user id are applied only to a new record and are ignored when a match already exists.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.DAL.Migrations.Seeding.Shared;

public class ImpactAnalysisSeedingOperations : IImpactAnalysisSeedingOperations
{
    private readonly IImpactAnalysisRecordRepository _impactAnalysisRecordRepository;

    public ImpactAnalysisSeedingOperations(IImpactAnalysisRecordRepository impactAnalysisRecordRepository)
    {
        _impactAnalysisRecordRepository = impactAnalysisRecordRepository;
    }

    public ImpactAnalysisRecord GetOrCreateImpactAnalyis(string description, long metadataId, bool publish, long userId)
    {
        // The description test runs twice over this result: once to decide whether to create, and
        // again to pick the existing record.
        var impacts = _impactAnalysisRecordRepository.GetAll();
        if (!impacts.Any(i => i.InternalDescription == description))
        {
            var toReturn = new ImpactAnalysisRecord
            {
                InternalDescription = description,
                MetadataId = metadataId,
                Published = publish,
                Content = "",
                CreationUserId = userId,
                CreationTime = DateTime.UtcNow
            };
            _impactAnalysisRecordRepository.Save(toReturn);

            return toReturn;
        }

        // When several records share the description, the first one in the repository's order is
        // returned.
        return impacts.Where(i => i.InternalDescription == description).First();
    }
}
