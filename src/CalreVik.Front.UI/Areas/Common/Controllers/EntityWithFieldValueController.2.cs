/*
 * Base for controllers that write edited field values back onto an entity.
 * FormatFieldValueForRegistration takes one posted field/value pair and reloads the field
 * definition. If the field may be written, it converts the client value to server form and adds or
 * updates it in the entity's field value collection under the current user. File-attachment fields
 * first go through SaveFile: a stored upload supplies its physical file name as the value, while
 * other outcomes end the call with no change or with an error notification.
 * GetFullTextComputedValue derives the plain-text string value stored alongside the converted
 * value.
 */
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Collections.Linq;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Extensions;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.Front.BLL.MVC.Controllers;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.Notification;
using System.ComponentModel.DataAnnotations;


namespace CalreVik.Front.UI.Areas.Common.Controllers
{
    /// <summary>
    /// Subclasses supply the factory that builds field value objects; besides the static logger it
    /// is the only state held here.
    /// </summary>
    public abstract class EntityWithFieldValueController : CalreVikControllerBase
    {
        #region  Constructor

        public EntityWithFieldValueController(FieldValueFactory fieldValueFactory)
        {
            FieldValueFactory = fieldValueFactory;
        }

        #endregion

        #region FieldValueEdition

        /// <summary>
        /// Used only by SaveFile, to log failures before they are turned into a result code.
        /// </summary>
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected readonly CalreVik.BLL.Core.Factories.Meta.FieldValueFactory FieldValueFactory;
        protected void FormatFieldValueForRegistration(
            FieldAssociableElement metadataType,
            FieldValueCollection fieldValueCollection,
            Common.Models.FieldValues.FieldAndFieldValueActionViewModel fieldAndValue,
            IUserNotificationManager userNotificationManager,
            IFieldValueTransformation fieldValueTransformation,
            ITagTransformationManager tagTransformationManager,
            IMetadataInstanceService metadataInstanceService, List<RoleAndDomain> userRights)
        {
            // The field is reloaded by id, so editability and data type come from the stored
            // definition, not from the posted model.
            var field = FieldService.GetById((long)fieldAndValue.Field.Id, false, false);

            // A write happens when the field is editable, the value is an initial one, or the
            // field is a predefined list; otherwise the posted value is silently ignored.
            if (field.IsEditable || fieldAndValue.FieldValue.IsInitialValue || field.DataType.Is("PredefinedList"))
            {
                // Reference fields are never written by this method.
                if (!field.DataType.Is("ReferenceField"))
                {
                    // A null value is turned into an empty string before conversion.
                    var value = fieldAndValue.FieldValue.GetValue(field.DataType.InternalName);
                    if (value == null)
                        value = string.Empty;

                    if (field.DataType.Is("FileAttachment"))
                    {
                        FileAttachmentUpdateResult result = SaveFile(fieldAndValue.FieldValue);
                        // NoFileInRequest leaves the existing value untouched. Any other
                        // non-success result registers an error notification with the result's
                        // description and logical file name, and also skips the update.
                        if (result.Result == FileAttachmentUpdateResultEnum.NoFileInRequest)
                        {
                            return;
                        }
                        else if (result.Result != FileAttachmentUpdateResultEnum.Succeed)
                        {
                            UserNotification userNotification = new UserNotification(
                                "error",
                                result.Result.GetDescription(),
                                result.LogicalName);
                            userNotificationManager.RegisterNotification(userNotification);
                            return;
                        }

                        //setting field value with phyisical name
                        value = result.PhysicalFileName;
                    }


                    List<MetadataInstance> autoCompleteMetadataInstances = new List<MetadataInstance>();
                    if (field.ApplyAutoComplete)
                    {
                        // For autocomplete fields, the tag comes from the collection's current
                        // active value in the active language, not from the posted value. The
                        // metadata ids decoded from that tag are loaded and handed to the
                        // conversion.
                        string tagEncode = fieldValueCollection.GetActiveFieldValue(field, NavigationContextManager.ActiveLanguageId, true)?.Value;

                        var listLong = tagTransformationManager.GetMetadataIdsFromAutoCompleteTag(tagEncode).ToList();
                        autoCompleteMetadataInstances = metadataInstanceService.GetByIdsFromDataBase(listLong);
                    }



                    // Conversion also receives the user, the active language, the rights and any
                    // autocomplete instances; a null result is stored as an empty string.
                    object valueConvert = fieldValueTransformation.ClientToServer(field, value, NavigationContextManager.User, NavigationContextManager.ActiveLanguageId, userRights, autoCompleteMetadataInstances);
                    if (valueConvert == null)
                    {
                        valueConvert = string.Empty;
                    }


                    string fullTextComputedValue = GetFullTextComputedValue(fieldAndValue, field);
                    // Script tags are stripped from the full-text value before it is stored as the
                    // string value.
                    if (!string.IsNullOrEmpty(fullTextComputedValue))
                    {
                        fullTextComputedValue = tagTransformationManager.RemoveScriptTagsForValue(fullTextComputedValue);
                    }


                    // AddOrUpdate records the current user id with the new or updated value.
                    var newValue = FieldValueFactory.Create(metadataType, field, valueConvert, stringValue:fullTextComputedValue);
                    fieldValueCollection.AddOrUpdate(newValue, NavigationContextManager.UserId);
                }
            }
        }

        /// <summary>
        /// Clear-string types have forbidden characters removed; rich multiline text is also
        /// HTML-decoded and stripped of tags. File attachments use the first attached file's name
        /// instead. Every other type yields null.
        /// </summary>
        private static string GetFullTextComputedValue(CalreVik.Front.UI.Areas.Common.Models.FieldValues.FieldAndFieldValueActionViewModel fieldAndValue,
            Field field) {
            string fullTextComputedValue = null;
            if (field.DataType.IsClearString()) {
                fullTextComputedValue = StringTools.RemoveForbiddenCharacter(fieldAndValue.FieldValue.StringValue);
                if (field.DataType.Is("RichMultilineText")) {
                    var tmp = WebUtility.HtmlDecode(fullTextComputedValue);
                    fullTextComputedValue = StringHtmlTools.CleanHTMLTags(tmp);
                }
            }

            if (field.DataType.Is("FileAttachment")) {
                fullTextComputedValue = fieldAndValue.FieldValue.AttachedFile.FirstOrDefault()?.FileName;
            }

            return fullTextComputedValue;
        }

        /// <summary>
        /// With no file attached, this returns Succeed when the old file was deleted or nothing was
        /// uploaded before, and NoFileInRequest otherwise, which keeps the existing file. Otherwise
        /// the first file is saved unless it matches the one already uploaded. Any exception is
        /// logged as a warning and returned as CouldNotSaveFileOnTheServer.
        /// </summary>
        private FileAttachmentUpdateResult SaveFile(Common.Models.FieldValues.FieldValueActionViewModel fieldValue)
        {
            var returnedObject = new FileAttachmentUpdateResult();
            try
            {
                if ((fieldValue.AttachedFileIsDeleted && !fieldValue.AttachedFile.Any()) || (!fieldValue.AttachedFile.Any() && fieldValue.AttachedFileUploaded == null))
                {
                    returnedObject.Result = FileAttachmentUpdateResultEnum.Succeed;
                    return returnedObject;
                }
                else if (!fieldValue.AttachedFile.Any())
                {
                    returnedObject.Result = FileAttachmentUpdateResultEnum.NoFileInRequest;
                    return returnedObject;
                }

                var uploadedFile = fieldValue.AttachedFile.First();

                using (MemoryStream ms = new MemoryStream())
                {
                    uploadedFile.CopyTo(ms);
                    // FileInfo.Name drops any directory part of the client-supplied file name.
                    var fileInfo = new FileInfo(uploadedFile.FileName);
                    var memoryFile = new MemoryFile(fileInfo.Name, MimeHelper.GuessMimeType(uploadedFile.FileName), ms);

                    if (MetadataFileAttachmentUpdateService.IsSameFile(fieldValue.AttachedFileUploaded, memoryFile))
                    {
                        returnedObject.Result = FileAttachmentUpdateResultEnum.NoFileInRequest;
                        return returnedObject;
                    }


                    // The memory stream is disposed only after the update service returns, because
                    // the return sits inside the using block.
                    return MetadataFileAttachmentUpdateService.UpdateMetadataFileAttachment(memoryFile);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex, "Error while updating attached file");
                returnedObject.Result = FileAttachmentUpdateResultEnum.CouldNotSaveFileOnTheServer;
                return returnedObject;
            }
        }

        #endregion
    }
}
