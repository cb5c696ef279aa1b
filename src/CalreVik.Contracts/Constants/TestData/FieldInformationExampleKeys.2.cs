/*
 * One example field name for test data: Responsible.
 */
namespace CalreVik.Contracts.Constants.TestData
{
    public class FieldInformationExampleKeys
    {
        public const string Responsible = "Responsible";
    }
}
