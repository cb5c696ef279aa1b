/*
 * Holds the data quality entries measured for one set of metadata. The control, the campaigns and
 * the observed metadata are not stored; they are worked out from Metadata by type key on every
 * read, so replacing or editing Metadata changes them at once. Entries are kept unique by
 * QualityDate through AddEntry, and SortEntries puts them in date order.
 */
using CalreVik.BLL.Core.Collections.Extends;
using CalreVik.BLL.Core.Entities.Meta;
using NLog;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Services.DataQuality
{
    public class DataQualityHistory
    {
        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();


        public DataQualityHistory()
        {
            Entries = new List<DataQualityEntry>();
            Metadata = new List<MetadataInstance>();
        }

        /// <summary>Control that published the data</summary>
        public MetadataInstance Control
        {
            get
            {
                return Metadata.GetByMetadataTypeKey("Controls").FirstOrDefault();
            }
        }

        /// <summary>Campaigns that were measured</summary>
        public IEnumerable<MetadataInstance> Campaigns
        {
            get
            {
                return Metadata.GetByMetadataTypeKey("Campaigns");
            }
        }

        /// <summary>The metadata that were measured, can be empty if only campaigns are known</summary>
        public IEnumerable<MetadataInstance> ObservedMetadata
        {
            get
            {
                // Anything that is neither the control nor a campaign counts as observed. When
                // Metadata has no control, only campaigns are excluded.
                var control = Control;
                return Metadata.Where(m => (control == null || m.Id != control.Id) && Campaigns.All(c => c.Id != m.Id));
            }
        }

        public List<MetadataInstance> Metadata { get; set; }
        public List<DataQualityEntry> Entries { get; internal set; }

        public void AddEntries(List<DataQualityEntry> entries)
        {
            foreach (var entry in entries)
            {
                AddEntry(entry);
            }
        }
        public void AddEntry(DataQualityEntry entry)
        {
            // Dates are compared exactly, time of day included, and the first entry for a date
            // wins: adding 80 and then 90 for the same date keeps 80 and logs the second.
            if (Entries.All(e => e.QualityDate != entry.QualityDate))
            {
                Entries.Add(entry);
            }
            else
            {
                Logger.Debug($"Unable to add entry with date {entry.QualityDate} with value {entry.QualityValue} and comment {entry.Comment} in Entries list because there was already a value for the same date.");
            }
        }

        public void SortEntries()
        {
            // The sorted result is a new list, so a reference to the old Entries list keeps the
            // old order.
            Entries = Entries.OrderBy(e => e.QualityDate).ToList();
        }
    }
}
