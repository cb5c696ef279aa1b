/*
 * Pairs a value list choice record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class ValueListChoiceResult : EntitySeedingOperationResult
{
  public ValueListChoicesRecord ValueListChoice { get; set; }
}
