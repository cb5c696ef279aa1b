/*
 * A task built on ParameterElementBase that adds a deadline, a done flag, creation and update
 * tracking, and soft deletion. ManageTrackingProperties stamps only user ids, while
 * MarkForDeletion stamps the UTC time and the user and then queues the entity. Validation is left
 * entirely to the base class.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tasks;

[DebuggerDisplay("Task Id={Id}")]
public class Task : ParameterElementBase, IValidatable
{

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public Task() : base()
    {
    }


    public override string PrintableIdentifier => $"Task:{Id.SafeToString("null")} with key '{InternalName}'";

    #region Translatable implementation

    /// <summary>
    /// A fixed group key shared by every task, whereas TaskState builds its key from the type name.
    /// </summary>
    public override string TranslationGroupKey => "Entities.Tasks";

    #endregion

    public DateTime? DeadLine { get; set; }
    public bool Done { get; set; }



    #region ITrackableCreation

    public DateTime? CreationTime { get; internal set; }

    public long? CreationUserId { get; internal set; }

    #endregion

    #region ITrackableUpdate

    public DateTime? UpdateTime { get; internal set; }

    public long? UpdateUserId { get; internal set; }

    #endregion

    #region Logical delete

    public DateTime? DeleteTime { get; internal set; }

    public long? DeleteUserId { get; internal set; }

    public bool DeleteAtNextSave { get; internal set; }

    public bool IsDeleted
    {
        get { return DeleteTime != null; }
    }

    /// <summary>
    /// Puts the Task into the delete queue
    /// </summary>
    /// <param name="deleteUserId">the user who triggered the deletion, stored in the deletion historical property</param>
    public void MarkForDeletion(long? deleteUserId = null)
    {
        const string nameOfEntity = nameof(Task);

        // A task that is already queued returns without error. A task loaded with a DeleteTime but
        // not queued throws, and so does one that was never stored.
        if (DeleteAtNextSave)
            return;

        if (IsDeleted)
            throw new InvalidOperationException($"{nameOfEntity} with Id {Id} : unable to delete an entity already deleted");

        if (IsNew)
            throw new InvalidOperationException($"{nameOfEntity} : unable to delete an entity with PK = null");

        DeleteTime = DateTime.UtcNow;
        DeleteUserId = deleteUserId;
        DeleteAtNextSave = true;
    }

    #endregion
    

    #region IEntity base implementation

    /// <summary>
    /// Example: with userId 7, a new task gets CreationUserId 7 and a stored, undeleted task gets
    /// UpdateUserId 7. A deleted task keeps both fields unchanged. No times are set here.
    /// </summary>
    public virtual void ManageTrackingProperties(long? userId)
    {
        if (IsNew) 
            CreationUserId = userId;
        else if (!IsDeleted) 
            UpdateUserId = userId;
    }

    #endregion

    /// <summary>
    /// Validate model and generates anomalies in case of problems
    /// </summary>
    public override IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        // Delegates to ParameterElementBase with no extra rules, so DeadLine and Done are never
        // checked.
        return base.Validate(modelAnomalyFactory);
    }
}
