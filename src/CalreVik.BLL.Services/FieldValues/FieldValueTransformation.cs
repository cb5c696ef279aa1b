/*
 * Converts client input into the form stored for a field and derives the text used for full-text
 * search. The data type picks the path: clear strings go through the tag transformation manager,
 * predefined lists become a bracketed, semicolon-separated list of choice ids, and other types
 * pass through unchanged.
 */
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.Exceptions;
using CalreVik.Framework.Helpers;
using NLog;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace CalreVik.BLL.Services.FieldValues
{
    public class FieldValueTransformation : IFieldValueTransformation
    {
        private readonly ITagTransformationManager _tagTransformationManager;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        public FieldValueTransformation(ITagTransformationManager tagTransformationManager)
        {
            this._tagTransformationManager = tagTransformationManager;
        }

        public object ClientToServer(Field field, object userInputValue, IUserExtendedInfos user, long? languageId = null, List<RoleAndDomain> rights = null, List<MetadataInstance> metadataInstances = null)
        {
            object serverValue;

            if (field.DataType.IsClearString())
            {
                // Both the auto-complete setting and the rich-text flag come from the field
                // definition.
                serverValue = this._tagTransformationManager.ParseClientValue(userInputValue.ToString(), user, languageId, rights, field.ApplyAutoComplete, field.DataType.Is("RichMultilineText"), metadataInstances);
            }
            else if (field.DataType.Is("PredefinedList"))
            {
                // The stored form matches what FieldValueEvaluator.ParseToChoiceIdsList splits
                // back into ids.
                serverValue = this.ParseListChoiceIdsToStorableValue(userInputValue);
            }
            else
            {
                serverValue = userInputValue;
            }

            return serverValue;
        }

        /// <summary>
        /// Clear strings lose forbidden characters, and rich text is also HTML-decoded and stripped
        /// of tags. File attachments keep the raw value, and every other type gives null.
        /// </summary>
        public string GetFullTextComputedValue(string value, Field field)
        {
            string computedValue = null;

            if (field.DataType.IsClearString())
            {
                computedValue = value.RemoveForbiddenCharacter();
                if (field.DataType.Is("RichMultilineText"))
                {
                    computedValue = WebUtility.HtmlDecode(computedValue).CleanHTMLTags(false);
                }
            }

            if (field.DataType.Is("FileAttachment"))
            {
                computedValue = value;
            }

            return computedValue;
        }


        /// <summary>
        /// Only an exact List&lt;long&gt; with items is stored; for example, 4 and 9 become
        /// "[4;9]". Any other type, an empty list, or a null input (whose GetType call throws and
        /// is caught) gives an empty string.
        /// </summary>
        private string ParseListChoiceIdsToStorableValue(object userInputValue)
        {
            try
            {
                if (userInputValue.GetType() == typeof(List<long>))
                {
                    List<long> listChoiceIds = (List<long>)userInputValue;
                    if (listChoiceIds != null && listChoiceIds.Any())
                    {
                        var str = string.Join(";", listChoiceIds);
                        return $"[{str}]";
                    }
                }
                return string.Empty;
            }
            catch (System.Exception ex)
            {
                Logger.Error(ex, "Error occured while parsing list of value list choice ids to storable string value");
                return string.Empty;
            }
        }
    }
}
