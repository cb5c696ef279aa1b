/*
 * Pairs a metadata category record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class MetadataCategorySeedingResult : EntitySeedingOperationResult
{
  public MetadataCategoriesRecord MetadataCategory { get; set; }
}
