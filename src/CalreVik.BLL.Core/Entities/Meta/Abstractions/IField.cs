/*
 * Contract for a metadata field definition. It has settable flags for editing, display, composite
 * keys and deletion, a data type chosen by nullable id, and label and description lookups in an
 * optional language that defaults to null.
 */
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Abstractions;
using CalreVik.BLL.Core.Entities.Abstractions.SpecializedTypes;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.Contracts.Constants.Meta;

namespace CalreVik.BLL.Core.Entities.Meta.Abstractions;

public interface IField : IIdentifiable, IHaveDisplayOrder, IWithInternalFields
{
    long? DataTypeId { get; set; }
    long? FieldCategoryId { get; set; }
    bool IsTranslated { get; set; }
    bool InsertOnly { get; set; }
    bool IsEditable { get; set; }
    bool IsMandatory { get; set; }
    string? InitialValue { get; set; }
    bool IsPartOfCompositeKey { get; set; }
    bool RequireExtendedEdition { get; set; }
    bool IsVisible { get; set; }
    bool DisplayInList { get; set; }
    bool IsMainLabel { get; set; }
    bool UserDeletable { get; set; }

    /// <summary>
    /// DataType is get-only while DataTypeId is settable, so through this interface the type can be
    /// changed only by assigning its id.
    /// </summary>
    DataType DataType { get; }
    bool IsDomainIdField { get; }

    string GetLabel(ILanguage? language = null);
    string? GetDescription(ILanguage? language = null);

    bool IsDataTypeTranslatable();
    bool CanBeImported();
}
