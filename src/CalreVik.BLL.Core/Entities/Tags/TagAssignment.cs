/*
 * Links a tag to a metadata item, with an optional association id, and supports soft deletion with
 * an optional cascading deletion reference. Validation checks both ids. MarkForDeletion fills the
 * deletion fields and queues the entity, and Undelete clears those fields again. The Tag property
 * returns an assigned tag object or loads it by id through the tag service.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ModelValidation;
using NLog;
using System.Diagnostics;

namespace CalreVik.BLL.Core.Entities.Tags;

[DebuggerDisplay("{PrintableIdentifier}")]
public class TagAssignment : IIdentifiable, IValidatable, ILogicalDelete, ICreationTracking
{

    private readonly ITagService _tagService;

    #region Constructors

    public TagAssignment(
        ITagService tagService)
    {
        _tagService = tagService;
    }

    #endregion

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

    public long? Id { get; set; }
    public long? TagId { get; set; }
    public long? MetadataId { get; set; }
    public long? AssociationId { get; set; }

    #region ITrackableCreation

    public DateTime? CreationTime { get; set; }
    public long? CreationUserId { get; set; }

    #endregion

    #region ILogicalDelete

    /// <summary>
    /// The Date and time the entity was deleted
    /// </summary>
    public DateTime? DeleteTime { get; set; }

    /// <summary>
    /// The User identified that triggered the entity deletion
    /// </summary>
    public long? DeleteUserId { get; set; }

    /// <summary>
    /// In case the deletion wasn't triggered manually, holds the reference to the deletion that triggered the cascade
    /// </summary>
    public long? DeletionId { get; set; }

    #endregion


    #region IIdentifiable

    /// <summary>
    /// Determines whether the entity has never been persisted in the DB
    /// </summary>
    public bool IsNew => !Id.HasValue;

    /// <summary>
    /// Returns a human-readable identifier of the instance
    /// </summary>
    public string PrintableIdentifier => $"{nameof(TagAssignment)}:{Id.SafeToString("null")}";

    #endregion

    public virtual bool IsValid()
    {
        var errorFactory = new SimpleEntityModelErrorFactory();
        var errors = Validate(errorFactory);
        return !errors.Any();
    }

    public IEnumerable<IEntityModelError> Validate(IEntityModelErrorFactory modelAnomalyFactory)
    {
        // Because the method is an iterator, this check runs only once enumeration starts.
        if (modelAnomalyFactory == null)
            throw new NullReferenceException(nameof(modelAnomalyFactory));

        // A null id yields MissingProperty here, and the zero check below is false for null, so
        // each id yields at most one error. For example, MetadataId null with TagId 0 gives
        // MissingProperty for MetadataId and InvalidProperty for TagId.
        if (!this.MetadataId.HasValue)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingProperty, nameof(this.MetadataId));
        }

        if (this.MetadataId == 0)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.InvalidProperty, nameof(this.MetadataId));
        }

        if (!this.TagId.HasValue)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.MissingProperty, nameof(this.TagId));
        }

        if (this.TagId == 0)
        {
            yield return modelAnomalyFactory.Create(this, EntityModelErrorsEnum.InvalidProperty, nameof(this.TagId));
        }
    }

    #region ILogicalDelete interface implementation

    /// <summary>
    /// Whether the entity has been marked for deletion or not
    /// </summary>
    public bool DeleteAtNextSave { get; internal set; }

    public bool IsDeleted => DeleteTime != null;

    /// <summary>
    /// A second call while the entity is already queued returns quietly. The IsDeleted check only
    /// catches entities loaded with a DeleteTime but no queued flag. A deletionId is accepted and
    /// stored, linking this row to the deletion that cascaded to it.
    /// </summary>
    public void MarkForDeletion(long? deleteUserId = null, long? deletionId = null)
    {
        if (DeleteAtNextSave)
            return;

        if (IsDeleted)
            throw new InvalidOperationException("TagAssignment with Id " + Id + " : unable to delete an entity already deleted");

        if (IsNew)
            throw new InvalidOperationException("TagAssignment : unable to delete an entity with PK = null");

        DeleteTime = DateTime.UtcNow;
        DeleteUserId = deleteUserId;
        DeletionId = deletionId;
        DeleteAtNextSave = true;
    }

    #endregion

    /// <summary>
    /// Clears the three deletion fields only when DeleteTime is set. DeleteAtNextSave keeps its
    /// current value, so calling this after MarkForDeletion leaves that flag true.
    /// </summary>
    public void Undelete()
    {
        if (IsDeleted)
        {
            DeleteTime = null;
            DeleteUserId = null;
            DeletionId = null;
        }
    }



    private Tag _tag;
    /// <summary>
    /// With no TagId the result is null even if a tag object was assigned. Otherwise the assigned
    /// object wins, and when none was set the service is queried on every read, because the result
    /// is not stored.
    /// </summary>
    public Tag Tag
    {
        get
        {
            if (!TagId.HasValue) return null;
            return _tag ?? _tagService.GetById(TagId.Value);
        }
        set { _tag = value; }
    }


}
