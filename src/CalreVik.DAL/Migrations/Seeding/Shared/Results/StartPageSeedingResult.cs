/*
 * Pairs a start page record with whether seeding found or created it.
 */
using CalreVik.DAL.Model;

namespace CalreVik.DAL.Migrations.Seeding.Shared.Results;
public class StartPageSeedingResult : EntitySeedingOperationResult
{
  public StartPagesRecord StartPage { get; set; }
}
