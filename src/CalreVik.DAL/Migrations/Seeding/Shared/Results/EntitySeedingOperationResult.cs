/*
 * Base for seeding results; Operation tells whether the entity already existed or was created.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Enum;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public abstract class EntitySeedingOperationResult
{
  public EntitiesOperationEnum Operation { get; set; }
  protected EntitySeedingOperationResult(){}
}
