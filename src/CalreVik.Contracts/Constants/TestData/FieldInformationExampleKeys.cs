/*
 * Holds one example field information key, Responsible, under the test data namespace.
 */
namespace CalreVik.Contracts.Constants.TestData;

public class FieldInformationExampleKeys
{
    public const string Responsible = "Responsible";
}
