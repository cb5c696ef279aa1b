/*
 * Pairs a role record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class RoleSeedingResult : EntitySeedingOperationResult
{
  public RolesRecord Role { get; set; }
}
