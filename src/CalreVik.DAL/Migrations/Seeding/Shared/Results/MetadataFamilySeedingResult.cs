/*
 * Pairs a metadata family record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class MetadataFamilySeedingResult : EntitySeedingOperationResult
{
  public MetadataFamiliesRecord MetadataFamily { get; set; }
}
