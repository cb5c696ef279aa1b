/*
 * Twelve workflow trigger keys forming a grid of three operations (creation, update, delete) by
 * four sources (Portal, AdvancedModule, CSV, Connector). Each value matches its member name.
 */
namespace CalreVik.Contracts.Constants.Workflows
{
    public static class EventTriggersKeys
    {
        /// <summary>
        /// Each block of four lists the sources in the same order, so a new source needs one entry
        /// in every block to keep the grid complete.
        /// </summary>
        public const string MetadataCreationFromPortal = "MetadataCreationFromPortal";
        public const string MetadataCreationFromAdvancedModule = "MetadataCreationFromAdvancedModule";
        public const string MetadataCreationFromCSV = "MetadataCreationFromCSV";
        public const string MetadataCreationFromConnector = "MetadataCreationFromConnector";

        public const string MetadataUpdateFromPortal = "MetadataUpdateFromPortal";
        public const string MetadataUpdateFromAdvancedModule = "MetadataUpdateFromAdvancedModule";
        public const string MetadataUpdateFromCSV = "MetadataUpdateFromCSV";
        public const string MetadataUpdateFromConnector = "MetadataUpdateFromConnector";

        public const string MetadataDeleteFromPortal = "MetadataDeleteFromPortal";
        public const string MetadataDeleteFromAdvancedModule = "MetadataDeleteFromAdvancedModule";
        public const string MetadataDeleteFromCSV = "MetadataDeleteFromCSV";
        public const string MetadataDeleteFromConnector = "MetadataDeleteFromConnector";
    }
}
