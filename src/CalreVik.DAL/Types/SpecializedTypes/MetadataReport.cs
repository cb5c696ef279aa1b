using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace CalreVik.DAL.Types.SpecializedTypes
{
    /// <summary>
    /// A node in the in-memory metadata graph. Links are kept in both directions, and edits are
    /// guarded by the node's Lock.
    /// </summary>
    public class MetadataReport
    {
        [XmlIgnore]
        public object Lock = new object();
        /// <summary>
        /// Guards the Sources and Targets lists of every node: a link changes the lists of two
        /// nodes, and callers already hold one node's Lock, so a second node's Lock could deadlock.
        /// </summary>
        private static readonly object LinksLock = new object();
        /// <summary>
        /// Links are left out of serialization, so a deserialized node has only its scalar values.
        /// </summary>
        [NonSerialized]
        private List<MetadataReport> sources;
        [NonSerialized]
        private List<MetadataReport> targets;
        public long Id { get; set; }
        public string DomainId { get; set; }
        [XmlAttribute]
        public long MetadataTypeId { get; set; }
        [XmlIgnore]
        public List<MetadataReport> Sources { get { return sources; } }
        [XmlIgnore]
        public List<MetadataReport> Targets { get { return targets; } }
        public IEnumerable<MetadataReport> MetaDataReports
        {
            get
            {
                // Returns a new list, so callers can enumerate it while other threads add links.
                // Sources come first, then targets.
                lock (LinksLock)
                {
                    List<MetadataReport> metaDataReports = new List<MetadataReport>();
                    metaDataReports.AddRange(Sources);
                    metaDataReports.AddRange(Targets);

                    return metaDataReports;
                }
            }
        }
        [XmlIgnore]
        public bool NeedAnalyseAsc { get; set; }
        [XmlIgnore]
        public bool NeedSpecialAnalyseAsc { get; set; }
        [XmlIgnore]
        public bool NeedAnalyseDesc { get; set; }
        [XmlIgnore]
        public bool NeedSpecialAnalyseDesc { get; set; }
        [XmlIgnore]
        public bool Analysed { get; set; }
        [XmlIgnore]
        public bool AnalysedAsc { get; set; }
        [XmlIgnore]
        public bool AnalysedDesc { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public MetadataReport()
        {
            NeedAnalyseAsc = false;
            NeedAnalyseDesc = false;
            Analysed = false;
            AnalysedAsc = false;
            AnalysedDesc = false;
            sources = new List<MetadataReport>();
            targets = new List<MetadataReport>();
        }

        /// <summary>
        /// Display the object
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "Type : " + MetadataTypeId + "; Id : " + Id + "; AnalysedAsc : " + AnalysedAsc + "; AnalysedDesc : " + AnalysedDesc;
        }
        /// <summary>
        /// Add a target to the object
        /// </summary>
        /// <param name="metaDataReport"></param>
        /// <param name="specialMetaData"></param>
        public void AddTarget(MetadataReport metaDataReport, List<long> specialMetaData)
        {
            // Both lists of the link are changed under LinksLock, so no other thread changes the
            // target's Sources list at the same time.
            lock (Lock)
            {
                // A target whose descending analysis is done is skipped entirely, with no flag
                // change and no link.
                if (metaDataReport != null && !metaDataReport.AnalysedDesc)
                {
                    // Special metadata types are also queued for ascending analysis. For example,
                    // with specialMetaData = [5], a target of type 5 gets both Asc flags set.
                    if (specialMetaData.Contains(metaDataReport.MetadataTypeId))
                    {
                        metaDataReport.NeedAnalyseAsc = true;
                        metaDataReport.NeedSpecialAnalyseAsc = true;
                    }
                    metaDataReport.NeedAnalyseDesc = true;
                    
                    // The Contains checks keep links unique. Adding the same target twice leaves
                    // one entry on each side.
                    lock (LinksLock)
                    {
                        if (!Targets.Contains(metaDataReport))
                            Targets.Add(metaDataReport);
                        if (!metaDataReport.Sources.Contains(this))
                            metaDataReport.Sources.Add(this);
                    }
                }
            }
        }
        /// <summary>
        /// Add a source to the object
        /// </summary>
        /// <param name="metaDataReport"></param>
        public void AddSource(MetadataReport metaDataReport)
        {
            lock (Lock)
            {
                // A source whose ascending analysis is done is skipped and not linked.
                if (metaDataReport != null && !metaDataReport.AnalysedAsc)
                {
                    metaDataReport.NeedAnalyseAsc = true;
                    
                    lock (LinksLock)
                    {
                        if (!Sources.Contains(metaDataReport))
                            Sources.Add(metaDataReport);
                        if (!metaDataReport.Targets.Contains(this))
                            metaDataReport.Targets.Add(this);
                    }
                }
            }
        }
    }
}
