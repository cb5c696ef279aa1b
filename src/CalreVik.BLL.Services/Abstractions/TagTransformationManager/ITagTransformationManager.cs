/*
 * Declares how tagged text moves between its stored form and its client form. ToClientValue
 * renders text for one DataUsageEnum usage, and ParseClientValue reads client input back using the
 * user, language and rights. SetContext supplies a consultation mode, rights and user info apart
 * from the per-call arguments.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.NavigationUrl;
using CalreVik.BLL.Services.Security;
using CalreVik.BLL.Services.Security.UserSecurity;
using System.Collections.Generic;

namespace CalreVik.BLL.Services.Abstractions.TagTransformationManager
{
    /// <summary>
    /// Selects what ToClientValue produces: tags or HTML tags removed, or output for rendering,
    /// editing, export, a composite key, or the element name only.
    /// </summary>
    public enum DataUsageEnum
    {
        RemoveTag,
        RemoveHtmlTag,
        ForRendering,
        ForEditor,
        ForExport,
        ForCompositeKey,
        ElementNameOnly
    }


    public interface ITagTransformationManager
    {
        string ToClientValue(string text, DataUsageEnum dataUsage, DataType dataType = null, long? languageId = null);
        /// <summary>
        /// applyAutoComplete and verifyIntegrityHtml both default to true, so a caller must pass
        /// false to skip either one; metadataInstances defaults to null.
        /// </summary>
        string ParseClientValue(string text, IUserExtendedInfos user, long? languageId, List<RoleAndDomain> rights, bool applyAutoComplete = true, bool verifyIntegrityHtml = true, List<MetadataInstance> metadataInstances = null);
        string ParseClientInitialValue(string text);
        string RemoveScriptTagsForValue(string text);
        void SetContext(MetadataConsultationModes preferredConsultationMode, UserRights rights, IUserInfos userInfos);
        IEnumerable<long> GetMetadataIdsFromAutoCompleteTag(string tag);
        /// <summary>
        /// forUserTimezone defaults to true.
        /// </summary>
        string RenderFieldTagDefinition(long tagDefinitionId, DataType dataType, bool forUserTimezone = true);
    }
}
