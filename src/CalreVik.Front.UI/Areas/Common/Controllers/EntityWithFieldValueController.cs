/*
 * Turns a posted field and value from a form into a stored field value for an entity, for
 * controllers that derive from this class. FormatFieldValueForRegistration loads the field and
 * skips fields that may not change now, as well as reference fields. It then stores any uploaded
 * file through SaveFile, runs the client-to-server transformation and builds a full-text value
 * with GetFullTextComputedValue. The result is made by the shared FieldValueFactory and added to,
 * or updated in, the caller's FieldValueCollection. SaveFile must run before the full-text step,
 * because when duplicating it sets the logical file name that step reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Services.Abstractions.TagTransformationManager;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.Net;
using CalreVik.Front.BLL.FileAttachment;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.BLL.Notification;
using CalreVik.Front.UI.Areas.Common.Models.FieldValues;
using Microsoft.AspNetCore.Http;
using NLog;

namespace CalreVik.Front.UI.Areas.Common.Controllers;

public abstract class EntityWithFieldValueController : CalreVikControllerBase
{
    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Used by every call of FormatFieldValueForRegistration to build the field value that goes
    /// into the collection.
    /// </summary>
    protected readonly FieldValueFactory FieldValueFactory;

    /// <summary>
    /// Falls back to this class's static logger when the given logger is null, so the base class
    /// always receives one.
    /// </summary>
    public EntityWithFieldValueController(FieldValueFactory fieldValueFactory, ILogger logger) : base(logger ?? Logger)
    {
        FieldValueFactory = fieldValueFactory;
    }

    public EntityWithFieldValueController(FieldValueFactory fieldValueFactory) : base(Logger)
    {
        FieldValueFactory = fieldValueFactory;
    }

    protected void FormatFieldValueForRegistration(FieldAssociableElement metadataType, FieldValueCollection fieldValueCollection, FieldAndFieldValueActionViewModel fieldAndValue,
        IUserNotificationManager userNotificationManager, IFieldValueTransformation fieldValueTransformation,
        ITagTransformationManager tagTransformationManager,
        IMetadataInstanceService metadataInstanceService,
        List<RoleAndDomain> userRights, bool forEntityCreation,
        bool duplicateAction = false)
    {
        // The field is reloaded by id instead of taken from the view model, so its editability and
        // data type come from the service, not from the posted form.
        var field = FieldService.GetById(fieldAndValue.Field.Id.Value);


        // Because && binds tighter than ||, the PredefinedList case only counts when creating an
        // entity, while an editable field or an initial value is enough on its own.
        if (field.IsEditable || fieldAndValue.FieldValue.IsInitialValue || field.DataType.Is("PredefinedList") && forEntityCreation) //si le champ n est pas modifiable et que la valeur n est pas initial, on ne fais rien, on garde la valeur de fieldValueCollection
        {
            // Reference fields fall through with nothing added or updated.
            if (!field.DataType.Is("ReferenceField"))
            {
                var val = fieldAndValue.FieldValue.GetValue(field.DataType.InternalName);
                // A missing value is treated as an empty string before any transformation.
                if (val == null)
                {
                    val = string.Empty;
                }

                if (field.DataType.Is("FileAttachment"))
                {
                    // When duplicating, SaveFile also sets AttachedFileLogicalName, which
                    // GetFullTextComputedValue reads further down, so this call must stay before
                    // that one.
                    var attachedFileUpdateResult = SaveFile(fieldAndValue.FieldValue, duplicateAction);
                    // NoChange leaves the stored value as it is, so nothing is added or updated.
                    if (attachedFileUpdateResult.Result == FileAttachmentUpdateResultEnum.NoChange)
                    {
                        return;
                    }
                    else if (attachedFileUpdateResult.Result != FileAttachmentUpdateResultEnum.Success)
                    {
                        // Only Success falls through. Any other result is shown to the user
                        // with its description and the logical file name, and nothing is stored.
                        var n = new UserNotification("error", attachedFileUpdateResult.Result.GetDescription(), attachedFileUpdateResult.LogicalName);
                        userNotificationManager.RegisterNotification(n);
                        return;
                    }

                    // On success the stored value is the physical file name, while the user's file
                    // name goes into the full-text value instead.
                    val = attachedFileUpdateResult.PhysicalFileName;
                }

                List<MetadataInstance> autoCompleteMetadatas = new List<MetadataInstance>();
                if (field.ApplyAutoComplete)
                {
                    // The autocomplete ids are read from the value already in the collection for
                    // the active language, not from the posted value. The loaded metadata are then
                    // handed to the transformation.
                    var fieldValueStr = fieldValueCollection.GetActiveFieldValue(field, NavigationContextManager.ActiveLanguageId, true)?.Value;
                    var ids = tagTransformationManager.GetMetadataIdsFromAutoCompleteTag(fieldValueStr).ToList();
                    autoCompleteMetadatas = metadataInstanceService.GetByIdsFromDataBase(ids, false);
                }

                // The transformation depends on the current user, the active language and the
                // given rights. A null result is stored as an empty string.
                var valueAfterTransformation = fieldValueTransformation.ClientToServer(field, val, NavigationContextManager.User, NavigationContextManager.ActiveLanguageId, userRights, autoCompleteMetadatas);
                if (valueAfterTransformation == null)
                {
                    valueAfterTransformation = string.Empty;
                }

                // Script tags are removed only from a non-empty full-text value, so null and empty
                // pass through unchanged.
                var fullTextValue = GetFullTextComputedValue(fieldAndValue, field, duplicateAction);
                if (!String.IsNullOrEmpty(fullTextValue))
                {
                    fullTextValue = tagTransformationManager.RemoveScriptTagsForValue(fullTextValue);
                }

                var fieldValue = FieldValueFactory.Create(metadataType, field, valueAfterTransformation, fullTextValue, null);
                // AddOrUpdate records the current user id along with the new value.
                fieldValueCollection.AddOrUpdate(fieldValue, NavigationContextManager.UserId);
            }
        }
    }



    /// <summary>
    /// Gives the searchable text for a value: cleaned text for plain string types, text with HTML
    /// stripped for rich text, the file name for attachments, and null for any other type.
    /// </summary>
    static private string GetFullTextComputedValue(FieldAndFieldValueActionViewModel fieldAndValue, Field field, bool duplicateAction)
    {
        string value = null;
        if (field.DataType.IsClearString())
        {
            // Characters that StringTools treats as forbidden are removed before any HTML
            // handling.
            value = StringTools.RemoveForbiddenCharacter(fieldAndValue.FieldValue.StringValue);

            if (field.DataType.Is("RichMultilineText"))
            {
                // Decoding first turns "&lt;b&gt;" into "<b>", so encoded markup is treated as
                // tags by the cleaner.
                string decodedHtml = WebUtility.HtmlDecode(value);
                value = StringHtmlTools.CleanHTMLTags(decodedHtml, false);

            }
        }

        if (field.DataType.Is("FileAttachment"))
        {
            // When duplicating, the name comes from AttachedFileLogicalName as set by SaveFile.
            // Otherwise it comes from the first posted file, or is null when none was posted.
            if (duplicateAction)
            {
                value = fieldAndValue.FieldValue.AttachedFileLogicalName;
            }
            else
            {
                value = fieldAndValue.FieldValue.AttachedFile.FirstOrDefault()?.FileName;
            }

        }

        return value;
    }



   /// <summary>
   /// Returns Success when no new file is posted and there is either no previous upload or it
   /// was deleted. Returns NoChange when only a previous upload exists, unless duplicating, in
   /// which case that file is copied. Otherwise the posted file is compared with the previous
   /// upload. Any exception is logged as a warning and becomes InternalError.
   /// </summary>
   private FileAttachmentUpdateResult SaveFile(FieldValueActionViewModel fieldValue, bool toDuplicate)
    {
        // This result object serves the early exits and the catch block, while the update and
        // duplicate paths return the service's own result instead.
        var fileAttachmentUpdateResult = new FileAttachmentUpdateResult();
        try
        {
            // Success here, unlike NoChange, lets the caller go on to store a value for the field.
            if ((fieldValue.AttachedFileIsDeleted && !fieldValue.AttachedFile.Any())
                || (!fieldValue.AttachedFile.Any() && (fieldValue.AttachedFileUploaded == null)))
            {
                fileAttachmentUpdateResult.Result = FileAttachmentUpdateResultEnum.Success;
                return fileAttachmentUpdateResult;
            }
            else if (!fieldValue.AttachedFile.Any() && fieldValue.AttachedFileUploaded != null)
            {
                if (toDuplicate)
                {
                    fileAttachmentUpdateResult = MetadataFileAttachmentUpdateService.DuplicateMetadataFileAttachment(fieldValue.AttachedFileUploaded);
                    fieldValue.AttachedFileLogicalName = fileAttachmentUpdateResult.LogicalName;
                    return fileAttachmentUpdateResult;
                }
                else
                {
                    fileAttachmentUpdateResult.Result = FileAttachmentUpdateResultEnum.NoChange;
                    return fileAttachmentUpdateResult;
                }
            }

            // Only the first posted file is used, and any further files are ignored.
            var formFile = fieldValue.AttachedFile.First();

            using (var ms = new MemoryStream())
            {
                formFile.CopyTo(ms);
                // FileInfo.Name keeps only the last segment of the client's file name, so a name
                // like dir/a.pdf becomes a.pdf. The MIME type is guessed from the full name.
                var fileInfo = new FileInfo(formFile.FileName);
                var memoryFile = new MemoryFile(fileInfo.Name, MimeHelper.GuessMimeType(formFile.FileName), ms);
                // A posted file equal to the previous upload is reported as NoChange, so posting
                // the same file again leaves the stored value alone.
                var isSameFile = MetadataFileAttachmentUpdateService.IsSameFile(fieldValue.AttachedFileUploaded, memoryFile);
                if (isSameFile)
                {
                    fileAttachmentUpdateResult.Result = FileAttachmentUpdateResultEnum.NoChange;
                    return fileAttachmentUpdateResult;
                }
                // This call sits inside the using block so the memory stream is still open while
                // the service uses it.
                return MetadataFileAttachmentUpdateService.UpdateMetadataFileAttachment(memoryFile);
            }
        }
        catch (Exception ex)
        {
            // The warning goes to this class's static logger, not to the one passed to the
            // constructor.
            Logger.Warn(ex, "Error while updating attached file");
            fileAttachmentUpdateResult.Result = FileAttachmentUpdateResultEnum.InternalError;
            return fileAttachmentUpdateResult;
        }
    }

}
