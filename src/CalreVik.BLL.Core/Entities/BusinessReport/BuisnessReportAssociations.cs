/*
 * Indexes association records, each pairing a source id with a target id, in both directions,
 * skipping null records. TableSource maps each distinct source id to its distinct targets, and
 * TableTarget maps each target to its distinct sources. For example, records (1→5), (1→6) and
 * (2→5) give TableSource 1:{5,6}, 2:{5} and TableTarget 5:{1,2}, 6:{1}.
 */
using CalreVik.DAL.Types.SpecializedTypes;
using NLog;
using System.Collections;

namespace CalreVik.BLL.Core.Entities.BusinessReport
{
    public class BuisnessReportAssociations
    {
        public bool IsSpecialAsso = false;
        public Hashtable TableTarget { get; private set; }
        public Hashtable TableSource { get; private set; }

        public BuisnessReportAssociations(IEnumerable<BuisnessReportAssociationRecord> asso)
        {
            TableTarget = new Hashtable();
            TableSource = new Hashtable();
            int cpt = asso.Where(e => e == null).Count();
            Console.WriteLine("asso count null : " + cpt);

            foreach (var idSrc in asso.Where(e => e != null).Select(e => e.ideSrcMeta).Distinct())
            {
                // The value stored under each key is a deferred LINQ query over asso, so it is
                // evaluated again each time it is enumerated.
                try { TableSource.Add(idSrc, asso.Where(e => e != null && e.ideSrcMeta == idSrc).Select(e => e.ideTargetMeta).Distinct()); }
                catch (Exception) { Logger.Trace("ID Source : " + idSrc); }
            }

            foreach (var idTrg in asso.Where(e => e != null).Select(e => e.ideTargetMeta).Distinct())
            {
                try { TableTarget.Add(idTrg, asso.Where(e => e != null && e.ideTargetMeta == idTrg).Select(e => e.ideSrcMeta).Distinct()); }
                catch (Exception) { Logger.Trace("ID Target : " + idTrg); }
            }
        }

        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
    }
}
