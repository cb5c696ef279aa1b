/*
 * Holds two long values, ideSrcMeta and ideTargetMeta, with no behaviour.
 */
namespace CalreVik.DAL.Types.SpecializedTypes
{
    public class BuisnessReportAssociationRecord
    {
        public long ideSrcMeta { get; set; }
        public long ideTargetMeta { get; set; }
    }
}
