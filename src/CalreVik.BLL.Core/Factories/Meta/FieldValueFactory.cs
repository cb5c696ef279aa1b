/*
 * Builds FieldValue objects for a field attached to a field-associable element, converting a typed
 * value to its stored string form. Every public Create overload ends in InnerCreate. InnerCreate
 * checks that the field belongs to the element, checks the value against the field's data type,
 * then creates the instance and stores the converted string. SetContext must be called first,
 * because instance creation checks the context and takes the active language and acting user from
 * it. A static conversion manager, shared by all instances, performs the type conversion.
 */
using NLog;
using System;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Core.Utilities.DataTypes.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.ModelValidation;

namespace CalreVik.BLL.Core.Factories.Meta
{
    public class FieldValueFactory : ServiceWithContextBase
    {
        private static readonly ILogger Logger;

        private readonly IFieldService _fieldService;

        private ILanguage _activeLanguage;
        private IUserInfos _actingUser;

        /// <summary>
        /// Created once in the static constructor and shared by every factory instance.
        /// </summary>
        private static readonly IDataTypeConversionManager DataTypeConversionManager;

        static FieldValueFactory()
        {
            Logger = LogManager.GetCurrentClassLogger();
            DataTypeConversionManager = new DataTypeConversionManager();
        }

        public FieldValueFactory(IFieldService fieldService)
        {
            _fieldService = fieldService;
        }

        /// <summary>
        /// Must run before any Create call. It sets IsContextSet for the context check in
        /// CreateFieldValueInstance, and the stored language and user serve as defaults for
        /// translated fields and for the creator id.
        /// </summary>
        public void SetContext(ILanguage activeLanguage, IUserInfos actingUser)
        {
            IsContextSet = true;
            
            _activeLanguage = activeLanguage;
            _actingUser = actingUser;
        }

        /* Sub operations for Create */

        public FieldValue Create(IWithFieldValues parent, string fieldName, object value)
        {
            // Looks the field up by name within the parent's associable element, then delegates to
            // the Field overload.
            var fieldAssociableElement = parent.FieldAssociableElement;
            var field = _fieldService.GetFieldByName(fieldName, fieldAssociableElement);

            return Create(parent, field, value);
        }

        /// <summary>
        /// Passes no full-text value or language, so the full-text value falls back to the stored
        /// string and translated fields use the active language.
        /// </summary>
        public FieldValue Create(IWithFieldValues parent, Field field, object value, long? createUserId = null, long? deletionId = null)
        {
            var fieldAssociableElement = parent.FieldAssociableElement;
            return InnerCreate(parent, fieldAssociableElement, field, value, null, null, createUserId);
        }

        /// <summary>
        /// Makes a shallow copy and clears its Id so it is stored as a new record. The new value is
        /// converted with the original field's data type and also becomes the full-text value.
        /// Unlike Create, no field or value verification runs here.
        /// </summary>
        public FieldValue CopyWithNewValue(FieldValue fieldValue, object newValue, long? userId)
        {
            FieldValue newFieldValue = fieldValue.ShallowCopy();
            newFieldValue.Id = null;
            string storableString = DataTypeConversionManager.ConvertTypedValueToStorableString(fieldValue.Field.DataType, newValue);
            newFieldValue.Value = storableString;
            newFieldValue.FullTextComputedValue = storableString;
            newFieldValue.ManageTrackingPropertiesForCopy(userId);
            return newFieldValue;
        }

        public FieldValue Create(FieldAssociableElement fieldAssociableElement, string fieldName, object value)
        {
            var field = _fieldService.GetFieldByName(fieldName, fieldAssociableElement);

            return Create(fieldAssociableElement, field, value);
        }

        public FieldValue Create(FieldAssociableElement fieldAssociableElement, Field field, object value, string fullTextComputedValue = null, ILanguage language = null, long? createUserId = null)
        {
            return InnerCreate(null, fieldAssociableElement, field, value, fullTextComputedValue, language, createUserId);
        }

        /// <summary>
        /// Verification comes first, so a foreign field or an unconvertible value throws before any
        /// instance is built. For example, a null value on a non-mandatory field passes
        /// verification and is then handed to the converter as null.
        /// </summary>
        private FieldValue InnerCreate(IWithFieldValues parent, FieldAssociableElement fieldAssociableElement, Field field, object value, string fullTextComputedValue = null, ILanguage language = null, long? createUserId = null)
        {
            VerifyField(fieldAssociableElement, field);
            VerifyValue(field, value);

            var fieldValue = CreateFieldValueInstance(parent, fieldAssociableElement, field, language, createUserId);

            fieldValue.Value = DataTypeConversionManager.ConvertTypedValueToStorableString(field.DataType, value);

            // A supplied full-text value wins; otherwise the stored string is reused.
            fieldValue.FullTextComputedValue = fullTextComputedValue ?? fieldValue.Value;


            return fieldValue;
        }

        /// <summary>
        /// Uses the field's InitialValue only when it is non-null and EnableInitialValueUsage is
        /// set. Otherwise null is passed on, which VerifyValue rejects for a mandatory field.
        /// </summary>
        public FieldValue CreateWithDefaultValue(FieldAssociableElement fieldAssociableElement, Field field)
        {
            object value;
            if (field.InitialValue != null
                && field.EnableInitialValueUsage)
                value = field.InitialValue;
            else
                value = null;

            return Create(fieldAssociableElement, field, value);
        }

        /* Utilities */

        /* : Creation methods */

        private FieldValue CreateFieldValueInstance(IWithFieldValues parent, FieldAssociableElement fieldAssociableElement, Field field, ILanguage language = null, long? createUserId = null)
        {
            // Checks the context set by SetContext before anything is built, so every Create path
            // depends on that call.
            CheckContextInitialization();

            var fieldValue = new FieldValue(_fieldService
            ) { Field = field };
            // Only metadata and association instances are linked as the associated object; a null
            // parent or any other parent type leaves it unset.
            if ((parent is MetadataInstance) || (parent is AssociationInstance))
            {
                fieldValue.AssociatedObject = parent;
            }
            // Language precedence is the explicit language, then the active language from
            // SetContext; if both are missing, the call throws. Non-translated fields get no
            // LanguageId.
            if (field.IsTranslated)
                fieldValue.LanguageId = (language?.Id ?? _activeLanguage?.Id) ?? throw new InvalidOperationException("ActiveLanguage must be set for operations on localized fields");
            fieldValue.FieldId = field.Id;
            // An explicit creator id wins over the acting user; with neither, the creator stays
            // null. Creation time is recorded in UTC.
            fieldValue.CreationUserId = createUserId ?? _actingUser?.Id;
            fieldValue.CreationTime = DateTime.UtcNow;

            return fieldValue;
        }

        /* : Verification methods */
        
        private void VerifyValue(Field field, object value)
        {
            // Null is rejected only for mandatory fields; for any other field, null is treated as
            // an empty string and skips type checking.
            if (field.IsMandatory && value == null)
                throw new FieldOperationException(field.Id.Value, "The field is mandatory but the value assigned was null");

            if (value == null)
                value = string.Empty;

            try
            {
                // Empty or whitespace text skips the conversion check, so for example "  " passes
                // for any data type.
                var skip = string.IsNullOrEmpty(value.ToString())
                           || string.IsNullOrWhiteSpace(value.ToString());
                var verifyResult = skip
                                   || DataTypeConversionManager.VerifyValueForStringConversion(field.DataType, value);
                if (!verifyResult)
                    throw new Exception("Error conversion field value");
            }
            catch (Exception e)
            {
                // Any failure inside the check, including a false result from the converter, is
                // rethrown as FieldOperationException naming the field and the value, with the
                // original exception as the inner exception.
                throw new FieldOperationException(field.Id.Value, "Unable to assign value \"" + value + "\" to field. Field was " + field.PrintableIdentifier, e);
            }
        }

        /// <summary>
        /// Throws ArgumentNullException for a missing element or for a field without an id. It then
        /// requires the field's associable form to equal the target element, and throws
        /// FieldOperationException otherwise.
        /// </summary>
        private void VerifyField(FieldAssociableElement fieldAssociableElement, Field field)
        {
            if (fieldAssociableElement == null)
                throw new ArgumentNullException("fieldAssociableElement");

            if (field == null || field.Id == null)
                throw new ArgumentNullException("field");

            if (fieldAssociableElement == null)
                throw new InvalidOperationException("Unable to attach field if fieldAssociableElement is undefined.");

            // The field must belong to this element: same id and kind.
            if (fieldAssociableElement != field.AsFieldAssociable())
                throw new FieldOperationException(field.Id.Value, "The field is intended for a different fieldAssociableElement than the current one");
        }
    }
}
