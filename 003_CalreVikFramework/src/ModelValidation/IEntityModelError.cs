namespace CalreVik.Framework.ModelValidation
{
    public enum EntityModelErrorsEnum
    {
        Generic = 1,
        NullValueForbidden = 2,
        EmptyValueForbidden = 3,
        InvalidFormatValue = 4,
        InvalidState = 5,
        ZeroValueForbidden = 5
    }

    /// <summary>
    /// Ties an error kind to the field that failed; GetMessage gives the text for that pair.
    /// </summary>
    public interface IEntityModelError
    {
        EntityModelErrorsEnum ErrorType { get; set; }
        string Field { get; set; }

        string GetMessage();

    }
}
