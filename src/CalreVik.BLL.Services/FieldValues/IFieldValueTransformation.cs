/*
 * Declares conversion of a client input object into a server-side object for a field and user,
 * with language id, rights and metadata instances all defaulting to null. It also declares a
 * full-text computed string for a value and field.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;

namespace CalreVik.BLL.Services.FieldValues;

public interface IFieldValueTransformation
{
    object ClientToServer(Field field, object userInputValue, IUserExtendedInfos user,
        long? languageId = null, List<RoleAndDomain> rights = null, List<MetadataInstance> metadataInstances = null);

    string GetFullTextComputedValue(string value, Field field);
}
