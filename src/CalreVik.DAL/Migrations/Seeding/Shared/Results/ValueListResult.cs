/*
 * Pairs a value list record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class ValueListResult : EntitySeedingOperationResult
{
  public ValueListsRecord ValueList { get; set; }
}
