/*
 * Functional exception that carries the identifier of the object that failed validation and its
 * validation errors, which its Message appends.
 */
using CalreVik.Framework.ModelValidation;

namespace CalreVik.Framework.Exceptions.Functional;

/// <summary>
/// Thrown when an object can't be saved because its model validation returned errors.
/// </summary>
[Serializable]
public class DataValidationException : FunctionalException
{
    public string PrintableIdentifier { get; }
    public IEnumerable<IEntityModelError> Errors { get; }

    public DataValidationException(string printableIdentifier, string message, IEnumerable<IEntityModelError> errors)
        : base(FunctionalExceptionCodesEnum.DataValidationError, message)
    {
        PrintableIdentifier = printableIdentifier;
        // Copies the errors so later changes to the source don't alter them; null becomes an empty
        // list, so Message can join them without a null check.
        Errors = errors?.ToList() ?? new List<IEntityModelError>();
    }

    public override string Message =>
        $"{base.Message}. Object : {PrintableIdentifier}, errors : {string.Join("; ", Errors.Select(e => e.GetMessage()))}";
}
