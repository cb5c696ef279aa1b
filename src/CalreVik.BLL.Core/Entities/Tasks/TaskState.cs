/*
 * A task state built on ParameterElementBase that adds a display color and optional start and
 * final flags. Its translation group key comes from the type name, and validation is the base
 * class's alone.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tasks;

[DebuggerDisplay("TaskState Id={Id}")]
public class TaskState : ParameterElementBase, IIdentifiable, IValidatable
{

    public override string PrintableIdentifier => $"Task:{Id.SafeToString("null")} with key '{InternalName}'";

    #region Translatable implementation

    public override string TranslationGroupKey => $"Entities.{nameof(TaskState)}";

    #endregion

    public string DisplayColor { get; set; }
    /// <summary>
    /// Null, true and false are all distinct values here. Nothing in this class enforces a single
    /// start state or a single final state.
    /// </summary>
    public bool? IsStart { get; set; }
    public bool? IsFinal { get; set; }



    public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        return base.Validate(modelAnomalyFactory);
    }
}
