/*
 * Links a metadata item to a task by id. Both ids are optional and Validate yields nothing, so
 * IsValid returns true whatever the ids hold.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tasks;

[DebuggerDisplay("MetadataTask Id={Id}")]
public class MetadataTask : IIdentifiable, IValidatable
{
    public bool IsNew => !Id.HasValue;

    public string PrintableIdentifier => $"MetadataTask:{Id.SafeToString("null")}";

    public long? Id { get; set; }
    public long? MetadataId { get; set; }
    public long? TaskId { get; set; }

    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        // An empty iterator, so the null check above runs only when IsValid enumerates it.
        yield break;
    }

    public bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }
}
