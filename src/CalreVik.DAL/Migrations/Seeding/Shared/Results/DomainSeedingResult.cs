/*
 * Pairs a domain record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class DomainSeedingResult : EntitySeedingOperationResult
{
  public DomainsRecord Domain { get; set; }
}
