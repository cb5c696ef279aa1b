/*
 * Assigns a task to a user and a role with a comment, and tracks creation and soft deletion
 * through setters that only this assembly can use. Validation never reports errors, so IsValid is
 * always true.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tasks;

[DebuggerDisplay("Assignment Id={Id}")]
public class Assignment : IIdentifiable, IValidatable, ILogicalDelete
{
    public bool IsNew => !Id.HasValue;

    public string PrintableIdentifier => $"Assignment:{Id.SafeToString("null")}";

    public long? Id { get; set; }
    public long? TaskId { get; set; }
    public long? UserId { get; set; }
    public long? RoleId { get; set; }
    public string Comment { get; set; }

    public DateTime? CreationTime { get; internal set; }

    public long? CreationUserId { get; internal set; }

    public DateTime? DeleteTime { get; internal set; }

    public long? DeleteUserId { get; internal set; }

    public bool DeleteAtNextSave { get; internal set; }

    public bool IsDeleted => DeleteTime != null;

    /// <summary>
    /// Puts the Assignment into the delete queue
    /// </summary>
    /// <param name="deleteUserId">the user who triggered the deletion, stored in the deletion historical property</param>
    /// <param name="deletionId">not supported by this entity, must be null</param>
    public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
    {
        // This check comes first, so passing a deletionId throws even when the assignment is
        // already queued.
        if (deletionId != null)
        {
            throw new NotImplementedException("The Assignment entity does not support deletions");
        }

        // Calling twice is a no-op: the first call set both DeleteAtNextSave and DeleteTime, and
        // returning here keeps the IsDeleted check from throwing.
        if (DeleteAtNextSave)
            return;

        if (IsDeleted)
            throw new InvalidOperationException("Assignment with Id " + Id + " : unable to delete an entity already deleted");

        if (IsNew)
            throw new InvalidOperationException("Assignment : unable to delete an entity with PK = null");

        // The time is taken in UTC, and deleteUserId may stay null.
        DeleteTime = DateTime.UtcNow;
        DeleteUserId = deleteUserId;
        DeleteAtNextSave = true;
    }

    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        // There are no rules: the iterator yields nothing, and the null check above runs only when
        // the result is enumerated.
        yield break;
    }

    public bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }
}
