/*
 * Declares conversions of stored field values into strings, choice ids and value list choices. A
 * void SetContext takes a consultation mode, rights and user info, so those are not passed to each
 * conversion. Reference fields have their own calls for regular and API output.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Services.Abstractions;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;

namespace CalreVik.BLL.Services.FieldValues;

public interface IFieldValueEvaluator
{
    string GetFieldValue(IFieldValue fieldValue, Abstractions.TagTransformationManager.DataUsageEnum dataUsage);

    /// <summary>
    /// dataType defaults to null and languageId to default, which for long? is null.
    /// </summary>
    string GetFieldValueForString(string fieldValueString, Abstractions.TagTransformationManager.DataUsageEnum dataUsage, DataType dataType=null, long? languageId=default);

    IEnumerable<string> GetListChoiceLabelsForServerValue(Field field, string serverValue, ILanguage language = null);

    IEnumerable<long> ParseToChoiceIdsList(string serverValue);

    IEnumerable<ValueListChoice> GetListChoicesForServerValue(Field field, string serverValue);

    void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, IUserInfos userInfos);

    /// <summary>
    /// Both reference-value calls take parent metadata instances grouped by an int key. Besides the
    /// returned string, they hand back a nullable parent id through an out parameter.
    /// </summary>
    string GetReferenceFieldValue(Field field, Dictionary<int, List<MetadataInstance>> metaInstanceParentsWithLevel,
        ILanguage language, out long? parentMetadataInstanceId);
    
    string GetReferenceFieldValueForApi(Field field, Dictionary<int, List<MetadataInstance>> metaInstanceParentsWithLevel,
        ILanguage language, out long? parentMetadataInstanceId);
}
