/*
 * Lists message keys for schedule execution results, each a plain string. Most values equal their
 * constant names, so the name can be read as the key. ProcessingConnectivityWarn is the exception:
 * its value spells Connectivty, and anything matching on text must use that exact spelling. The
 * keys fall into lookup failures, connectivity status levels and, after the blank line, document
 * and report analysis failures.
 */
namespace CalreVik.Contracts.Constants.Scheduler
{
    public static class ScheduleExecutionResultMessageKeys
    {
        /// <summary>
        /// The lookup failure keys run from a missing metadata item through missing database
        /// objects down to a single column.
        /// </summary>
        public const string MetadataNotFound = "MetadataNotFound";
        public const string QueryAnalysisError = "QueryAnalysisError";
        public const string MissingDatabase = "MissingDatabase";
        public const string MissingSchema = "MissingSchema";
        public const string MissingTableViewSynonym = "MissingTableViewSynonym";
        public const string MissingStoredProcedure = "MissingStoredProcedure";
        public const string MissingColumn = "MissingColumn";
        /// <summary>
        /// MultipleMetadataFound and MultiMatchingMetadataFound, further down, are two separate
        /// keys with different values.
        /// </summary>
        public const string MultipleMetadataFound = "MultipleMetadataFound";
        public const string MissingAssociationInstance = "MissingAssociationInstance";
        public const string MissingMetadataObject = "MissingMetadataObject";
        public const string MissingSemanticLayer = "MissingSemanticLayer";
        /// <summary>
        /// The connectivity keys come as an Error trio plus the Warn, Infos and Ok levels, each a
        /// distinct value.
        /// </summary>
        public const string ProcessingConnectivityError = "ProcessingConnectivityError";
        public const string LoggingConnectivityError = "LoggingConnectivityError";
        public const string TraverseConnectivityError = "TraverseConnectivityError";
        public const string ProcessingConnectivityWarn = "ProcessingConnectivtyWarn";
        public const string ProcessingConnectivityInfos = "ProcessingConnectivityInfos";
        public const string ProcessingConnectivityOk = "ProcessingConnectivityOk";
        public const string NotRightMetdataType = "NotRightMetdataType";
        public const string ErrorLoadingFieldValue = "ErrorLoadingFieldValue";
        public const string MultiMatchingMetadataFound = "MultiMatchingMetadataFound";
        public const string MultiAncestryFound = "MultiAncestryFound";
        public const string AncestryNotFound = "AncestryNotFound";
        public const string MissingMandatatoryField = "MissingMandatatoryField";
        public const string MultiAssociationFound = "MultiAssociationFound";
        public const string NotPossibleToAssociatedMetadataOnInSelf = "NotPossibleToAssociatedMetadataOnInSelf";
        public const string ParentAlreadyExistForMetadataType = "ParentAlreadyExistForMetadataType";
        public const string MetadataNotFoundForAssociation = "MetadataNotFoundForAssociation";

        /// <summary>
        /// Keys from here on concern the analysis and recovery of documents, semantic layers,
        /// queries, parameters, sheets and dashboards.
        /// </summary>
        public const string DocumentAnalysisError = "DocumentAnalysisError";
        public const string SemanticLayerAnalysisError = "SemanticLayerAnalysisError";
        public const string QueriesRecoveryError = "QueriesRecoveryError";
        public const string ParametersRecoveryError = "ParametersRecoveryError";
        public const string SheetsRecoveryError = "SheetsRecoveryError";
        public const string DashboardsRecoveryError = "DashboardsRecoveryError";
        /// <summary>
        /// DuplicateLineWarn ends in Warn like the connectivity warning, but it is a key of its
        /// own.
        /// </summary>
        public const string DuplicateLineWarn = "DuplicateLineWarn";
        public const string CouldNotFindOrDownloadReportFile = "CouldNotFindOrDownloadReportFile";
        public const string ErrorDuringThePowerBiMetadataScanning = "ErrorDuringThePowerBiMetadataScanning";
        public const string MissingRightsDuringThePowerBiMetadataScanning = "MissingRightsDuringThePowerBiMetadataScanning";
        public const string ColumnAscendanceNotFound = "ColumnAscendanceNotFound";
        public const string DatasetTablesNotFound = "DatasetTablesNotFound";
    }
}
