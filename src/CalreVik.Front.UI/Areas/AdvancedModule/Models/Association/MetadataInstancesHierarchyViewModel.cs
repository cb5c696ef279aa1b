/*
 * Holds a metadata instance's id with its main label, its parent's label and its domain label, as
 * plain settable data with no logic.
 */
using NLog;
using CalreVik.BLL.Core.Entities.Meta;

namespace CalreVik.Front.UI.Areas.AdvancedModule.Models.Association
{
    public class MetadataInstancesHierarchyViewModel
    {

        private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

        public long MetadataInstanceId { get; set; }
        public string MetadataInstanceMainLabel { get; set; }
        public string MetadataInstanceParentLabel { get; set; }
        public string DomainLabel { get; set; }
    }
}
