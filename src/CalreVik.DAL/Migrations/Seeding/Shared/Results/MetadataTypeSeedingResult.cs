/*
 * Pairs a metadata type record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class MetadataTypeSeedingResult : EntitySeedingOperationResult
{
  public MetadataTypesRecord MetadataType { get; set; }
}
