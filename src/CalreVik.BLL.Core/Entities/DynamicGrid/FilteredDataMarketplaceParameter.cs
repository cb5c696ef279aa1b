/*
 * Holds the filters sent to a data-marketplace stored procedure. They are serialized to JSON as
 * they stand, and ToString gives a multi-line summary for logs.
 */
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.Framework.DAL.StoredProcedureExecution;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Entities.DynamicGrid
{
    [Serializable]
    public class FilteredDataMarketplaceParameter : ISerializableParameter
    {
        public long LanguageId { get; set; }
        public long? MetadataTypeId { get; set; }
        public long? TechnologyId { get; set; }
        public long? RankingId { get; set; }
        public List<SecurityFilter> SecurityFilters { get; set; }
        public List<long> StateIds { get; set; }
        public int NumberOfHistoryDay { get; set; }

        /// <summary>
        /// No defaults are set, so SecurityFilters and StateIds stay null until assigned and
        /// serialize as null, and NumberOfHistoryDay starts at zero.
        /// </summary>
        public FilteredDataMarketplaceParameter()
        {
        }

        public string GetSerializedParameters()
        {
            return JsonConvert.SerializeObject(this);
        }

        public override string ToString()
        {
            // Lines are separated by carriage returns only, and the two lists are printed through
            // their own ToString.
            return $"Parameters\r" +
                $"MetadataTypeId : {MetadataTypeId},\r" +
                $"TechnologyId : {TechnologyId},\r" +
                $"RankingId : {RankingId},\r" +
                $"SecurityFilters : {SecurityFilters},\r" +
                $"StateIds : {StateIds},\r" +
                $"LanguageId : {LanguageId}, \r" +
                $"NumberOfHistoryDay : {NumberOfHistoryDay}";
        }
    }
}
