/*
 * Finds a weight by name and creates it when absent, so a repeated seeding run returns the stored
 * row instead of adding another. Lookup goes through the repository's GetByName.
 */
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using JetBrains.Annotations;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.Shared;
public class WeightsSeedingOperations : IWeightsSeedingOperations
{
  private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

  private readonly IWeightsRecordRepository _weightsRecordRepository;
  public WeightsSeedingOperations(IWeightsRecordRepository weightsRecordRepository)
  {
    _weightsRecordRepository = weightsRecordRepository;
  }
  public WeightsRecord GetOrCreateWeight(string name, string internalDescription, bool isDefault = false, bool isVisible = true)
  {
    var weight = GetWeight(name);
    // A new weight gets only its name, description and the two flags; an existing weight is
    // returned with its stored description and flags, even if the caller passes different values.
    if(weight == null)
    {
      weight = new WeightsRecord();
      weight.InternalName = name;
      weight.InternalDescription = internalDescription;
      weight.IsDefault = isDefault;
      weight.IsVisible = isVisible;
      _weightsRecordRepository.Save(weight);
      Logger.Info($"Created Weight WeightsRecord with id {weight.EntityId} and name {name}");
    }
    return weight;
  }
  [CanBeNull]
  public WeightsRecord GetWeight(string name)
  {
    return _weightsRecordRepository.GetByName(name);
  }
}
