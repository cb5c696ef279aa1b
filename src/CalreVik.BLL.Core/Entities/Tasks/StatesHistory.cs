/*
 * Records a task entering a task state, with a comment and with creation and update tracking whose
 * setters are internal to this assembly. No rule is checked, so IsValid returns true.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tasks;

[DebuggerDisplay("StatesHistory Id={Id}")]
public class StatesHistory : IIdentifiable, IValidatable
{
    public bool IsNew => !Id.HasValue;

    public string PrintableIdentifier => $"{nameof(StatesHistory)}:{Id.SafeToString("null")}";

    public long? Id { get; set; }
    public long? TaskId { get; set; }
    public long? TaskStateId { get; set; }
    public string Comment { get; set; }

    public DateTime? CreationTime { get; internal set; }

    public long? CreationUserId { get; internal set; }

    public DateTime? UpdateTime { get; internal set; }

    public long? UpdateUserId { get; internal set; }

    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        // Yields no errors. The factory null check fires only once the sequence is enumerated,
        // which IsValid does through Any.
        yield break;
    }

    public bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }
}
