/*
 * Pairs a field category record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class FieldCategorySeedingResult : EntitySeedingOperationResult
{
  public FieldCategoriesRecord FieldCategory { get; set; }
}
