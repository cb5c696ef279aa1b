/*
 * Licensable module codes, each with a Description readable by reflection; undeclared values run
 * from APPL = 0 to AISEARCH = 8, so inserting a member shifts every later number.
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
        /// <summary>
        /// P and A carry no Description attribute, so anything reading that attribute finds none
        /// for these two.
        /// </summary>
        P,
        A,
        [Description("Authentication")]
        AUTH,
        [Description("AiSearch")]
        AISEARCH
    }
}
