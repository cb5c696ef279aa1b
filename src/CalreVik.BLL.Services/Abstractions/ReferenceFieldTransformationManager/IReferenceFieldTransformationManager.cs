/*
 * Declares conversions between a field's reference-field string and its client-facing value, plus
 * lookups of the parent field, its id and the fields referencing a given field.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager
{
    public interface IReferenceFieldTransformationManager
    {
        /// <summary>
        /// Works from a nullable field id and returns a string.
        /// </summary>
        string ParseClientSelectedValues(long? fieldId);
        Field GetParentFieldByReferenceField(string fieldReferenceField);
        /// <summary>
        /// Both ToClientValue overloads take the same inputs in a different order and hand back the
        /// parent metadata instance id through an out parameter, which can be null.
        /// </summary>
        string ToClientValue(string fieldReferenceField, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, ILanguage language, out long? parentMetadataInstanceId);
        string ToClientValueForLanguage(string fieldReferenceField, ILanguage language, Dictionary<int, List<MetadataInstance>> metadataInstanceParentsWithLevel, out long? parentMetadataInstanceId);
        long? GetParentFieldByReferenceFieldId(string fieldReferenceField);
        /// <summary>
        /// Goes the other way from the parent lookups and returns a list of Field.
        /// </summary>
        List<Field> GetReferencingField(Field field);
    }
}
