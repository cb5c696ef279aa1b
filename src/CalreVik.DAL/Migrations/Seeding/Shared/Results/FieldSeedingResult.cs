/*
 * Pairs a field record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class FieldSeedingResult : EntitySeedingOperationResult
{
  public FieldsRecord Field { get; set; }
}
