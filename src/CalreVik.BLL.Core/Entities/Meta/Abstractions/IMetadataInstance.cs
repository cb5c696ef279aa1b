/*
 * A metadata instance that is identifiable, validatable, logically deletable, carries field values
 * and takes part in workflow, typed by a nullable MetadataTypeId, with a nullable domain id and a
 * description that takes an optional field and language.
 */
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;

namespace CalreVik.BLL.Core.Entities.Meta.Abstractions;

public interface IMetadataInstance : IIdentifiable, IValidatable, ILogicalDelete, IWithFieldValues, IWorkflowApplicable
{
    long? MetadataTypeId { get; set; }

    MetadataType MetadataType { get; }

    long? GetDomainId();

    string? GetDescription(Field? field = null, ILanguage? targetLanguage = null);
}
