/*
 * Gives metadata instance views their shared header data. InnerLoad copies the id, type, domain
 * and the entity itself, then asks the field value evaluator for the main label with tags removed
 * and for the description prepared for rendering. The description is shortened with
 * SafeCutAndEllipsis at 200. Derived view models call InnerLoad before adding their own data.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.Helpers;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using Microsoft.AspNetCore.Http;

namespace CalreVik.Front.UI.Models.Shared.Metadata.MetadataInstance;

using DataUsageEnum = CalreVik.BLL.Services.Abstractions.TagTransformationManager.DataUsageEnum;
using MetadataInstance = CalreVik.BLL.Core.Entities.Meta.MetadataInstance;

public abstract class MetadataInstanceBaseInfosViewModel : FieldAndTrackingViewModel, IMetadataInstanceBaseInfos
{
    /// <summary>
    /// Set only by the constructor that takes an evaluator; the other two constructors leave it
    /// null.
    /// </summary>
    private readonly IFieldValueEvaluator _fieldValueEvaluator;

    protected MetadataInstanceBaseInfosViewModel(IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
    }

    protected MetadataInstanceBaseInfosViewModel(IFieldValueEvaluator fieldValueEvaluator,
        IHttpContextAccessor httpContextAccessor)
        : base(httpContextAccessor)
    {
        _fieldValueEvaluator = fieldValueEvaluator;
    }

    protected MetadataInstanceBaseInfosViewModel()
    {
    }

    public long? Id { get; set; }
    public MetadataInstance MetadataInstance { get; set; }
    /// <summary>
    /// An instance with no Id counts as new.
    /// </summary>
    public bool IsNew => !Id.HasValue;
    public long? MetadataTypeId { get; set; }

    public string MetadataTypeLabel { get; set; }

    public string MainLabel { get; set; }

    public string Description { get; set; }
    public long? DomainId { get; set; }
    public string DomainLabelName { get; set; }

    /// <summary>
    /// Relies on _fieldValueEvaluator, so it only works on objects built with the evaluator
    /// constructor.
    /// </summary>
    protected virtual void InnerLoad(MetadataInstance metadataInstance)
    {
        Id = metadataInstance.Id;
        MetadataInstance = metadataInstance;

        MetadataTypeId = metadataInstance.MetadataTypeId;
        // Null-conditional calls leave the type and domain labels null when the type or domain is
        // missing.
        MetadataTypeLabel = metadataInstance.MetadataType?.GetLabel();
        DomainId = metadataInstance.GetDomainId();
        DomainLabelName = metadataInstance.GetDomain()?.GetLabel();
        // The main label is evaluated with tags removed, while the description below keeps
        // rendering form.
        MainLabel =
            _fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetMainLabel(),
                DataUsageEnum.RemoveTag);
        var fullDescription =
            _fieldValueEvaluator.GetFieldValueForString(metadataInstance.GetDescription(),
                DataUsageEnum.ForRendering);
        // The rendered description is shortened with a limit of 200 for summary display.
        Description = fullDescription.SafeCutAndEllipsis(200);
    }
}
