/*
 * Lists eight licence module codes; six carry a Description attribute with a readable name, while
 * P and A carry none.
 */
using System.ComponentModel;

namespace CalreVik.Contracts.Constants.Licences
{
    public enum LicenceModuleCode
    {
        [Description("Application")]
        APPL,
        [Description("GDPR")]
        GDPR,
        [Description("Documentation")]
        DOC,
        [Description("DataQuality")]
        QUAL,
        [Description("Connectivity")]
        CONN,

        P,
        A,
        [Description("Authentication")]
        AUTH
    }
}
