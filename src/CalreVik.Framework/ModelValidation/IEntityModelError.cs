/*
 * Defines the categories of model-validation errors and the shape of one error: its category, the
 * field it concerns, and a way to get its message.
 */
namespace CalreVik.Framework.ModelValidation
{
    public enum EntityModelErrorsEnum
    {
        /// <summary>
        /// No member is 0, so an ErrorType left at its default holds 0, which matches none of these
        /// names.
        /// </summary>
        Generic = 1,
        NullValueForbidden = 2,
        EmptyValueForbidden = 3,
        InvalidFormatValue = 4,
        InvalidState = 5,
        ZeroValueForbidden = 6,

        // Kinds of errors used by the validations across the solution, from 100 on.
        BadEntityComposition = 100,
        /// <summary>
        /// From here on, members have no explicit value and count up from 100, so BadPropertyFormat
        /// is 101 and XeXclusiveProperty is 130.
        /// </summary>
        BadPropertyFormat,
        BusinessLogicError,
        BusinessLogicException,
        Empty,
        EmptyField,
        EmptyProperty,
        EmptyValue,
        Error,
        ForeignKeyError,
        FormatError,
        Invalid,
        InvalidProperty,
        LenghtExceeded,
        Mandatory,
        MandatoryFieldIsMissing,
        MissingExpectedValue,
        MissingProperty,
        MissingRelatedEntity,
        MissingRequiredValue,
        NullOrEmpty,
        OnlyOneCanBeRequired,
        PropertyMandatory,
        Required,
        RequiredField,
        RequiredNotSet,
        RequiredValue,
        SecurityConstraintInvalidEmailAddress,
        Undefined,
        UnknownItem,
        XeXclusiveProperty
    }

    public interface IEntityModelError
    {
        EntityModelErrorsEnum ErrorType { get; set; }
        string Field { get; set; }

        string GetMessage();

    }
}
