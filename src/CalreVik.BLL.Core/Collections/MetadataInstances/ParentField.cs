/*
 * Pairs an InternalName with a ValueField string, with no checks on either.
 */
namespace CalreVik.BLL.Core.Collections.MetadataInstances
{
    public class ParentField
    {
        public string InternalName { get; set; }

        public string ValueField { get; set; }
    }
}
