/*
 * Business-layer record that links a user to a metadata item, with a flag for parent metadata. An
 * entity counts as new while Id is null. Validate yields no errors, so IsValid returns true for
 * any instance.
 */
using CalreVik.Framework.ModelValidation;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;

namespace CalreVik.BLL.Core.Entities.Meta;

/// <summary>
///     MetadataSubscription
/// </summary>
[System.Diagnostics.DebuggerDisplay("MetadataSubscription Id={Id}")]
public class MetadataSubscription : IIdentifiable, IValidatable
{
    public bool IsNew => !Id.HasValue;
    public string PrintableIdentifier => $"MetadataSubscription:{NullableTools.SafeToString(Id)}";

    /// <summary>
    /// Id
    /// </summary>
    public long? Id { get; set; }

    /// <summary>
    /// MetadataId
    /// </summary>
    public long? MetadataId { get; set; }

    /// <summary>
    /// UserId
    /// </summary>
    public long? UserId { get; set; }

    /// <summary>
    /// IsParentMetadata
    /// </summary>
    public bool IsParentMetadata { get; set; }


    /// <summary>
    /// Because this is an iterator, the null check runs only when the result is enumerated, not
    /// when Validate is called; when a factory is given, it yields nothing.
    /// </summary>
    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        yield break;
    }

    public bool IsValid()
    {
        IEntityModelErrorFactory factory = new SimpleEntityModelErrorFactory();
        return !Validate(factory).Any();
    }
}
