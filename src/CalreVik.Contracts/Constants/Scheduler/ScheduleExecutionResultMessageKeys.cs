/*
 * Declares the message keys attached to schedule execution results, grouped by the existing
 * comments into import, query analysis, connectivity, access, relation, document, semantic layer
 * and scanning sets. Most values come from nameof and equal the member name.
 * ProcessingConnectivityWarn and ColumnDerivedNotFoundWarn are literals whose text differs from
 * the name, so those two must be matched by their values.
 */
namespace CalreVik.Contracts.Constants.Scheduler;

public static class ScheduleExecutionResultMessageKeys
{
    // Import metadata errors
    public const string MetadataNotFound = nameof(MetadataNotFound);
    /// <summary>
    /// ErrorDuringImportMetadataWithComplement starts with the text of ErrorDuringImportMetadata,
    /// so a prefix comparison on the shorter key would also match the longer one.
    /// </summary>
    public const string ErrorDuringImportMetadata = nameof(ErrorDuringImportMetadata);
    public const string ErrorDuringParsingImportMetadata = nameof(ErrorDuringParsingImportMetadata);
    public const string ErrorDuringImportMetadataWithComplement = nameof(ErrorDuringImportMetadataWithComplement);

    // Query analysis errors
    public const string QueryAnalysisError = nameof(QueryAnalysisError);

    /// <summary>
    /// The Missing keys are separate values for each kind of object, from database down to column,
    /// plus association instance and metadata object.
    /// </summary>
    public const string MissingDatabase = nameof(MissingDatabase);
    public const string MissingSchema = nameof(MissingSchema);
    public const string MissingTableViewSynonym = nameof(MissingTableViewSynonym);
    public const string MissingStoredProcedure = nameof(MissingStoredProcedure);
    public const string MissingColumn = nameof(MissingColumn);
    /// <summary>
    /// MultipleMetadataFound here and MultiMatchingMetadataFound further down are distinct values.
    /// </summary>
    public const string MultipleMetadataFound = nameof(MultipleMetadataFound);
    public const string MissingAssociationInstance = nameof(MissingAssociationInstance);
    public const string MissingMetadataObject = nameof(MissingMetadataObject);

    // Business Intelligence Error
    public const string MissingSemanticLayer = nameof(MissingSemanticLayer);

    // Connectivity results
    public const string ProcessingConnectivityError = nameof(ProcessingConnectivityError);
    public const string LoggingConnectivityError = nameof(LoggingConnectivityError);
    public const string TraverseConnectivityError = nameof(TraverseConnectivityError);
    /// <summary>
    /// The value is "ProcessingConnectivtyWarn", which differs from the member name, so it cannot
    /// be rewritten as nameof without changing the key.
    /// </summary>
    public const string ProcessingConnectivityWarn = "ProcessingConnectivtyWarn";
    public const string ProcessingConnectivityInfos = nameof(ProcessingConnectivityInfos);
    public const string ProcessingConnectivityOk = nameof(ProcessingConnectivityOk);

    // Denied access exception
    public const string NotRightMetdataType = nameof(NotRightMetdataType);
    public const string NoRightField = nameof(NoRightField);
    public const string ErrorLoadingFieldValue = nameof(ErrorLoadingFieldValue);
    public const string NotEditableField = nameof(NotEditableField);

    //Relation for metadata instance
    public const string MultiMatchingMetadataFound = nameof(MultiMatchingMetadataFound);
    /// <summary>
    /// MultiAncestryFound and AncestryNotFound are separate keys for the many-matches and no-match
    /// cases.
    /// </summary>
    public const string MultiAncestryFound = nameof(MultiAncestryFound);
    public const string AncestryNotFound = nameof(AncestryNotFound);

    /// <summary>
    /// The value is the member name as spelled; the two InMapping keys that follow are separate
    /// values for metadata and association mappings.
    /// </summary>
    public const string MissingMandatatoryField = nameof(MissingMandatatoryField);
    public const string MissingMetadataMandatoryFieldInMapping = nameof(MissingMetadataMandatoryFieldInMapping);
    public const string MissingAssociationMandatoryFieldInMapping = nameof(MissingAssociationMandatoryFieldInMapping);

    public const string MultiAssociationFound = nameof(MultiAssociationFound);
    public const string NotPossibleToAssociatedMetadataOnInSelf = nameof(NotPossibleToAssociatedMetadataOnInSelf);
    public const string ParentAlreadyExistForMetadataType = nameof(ParentAlreadyExistForMetadataType);
    public const string MetadataNotFoundForAssociation = nameof(MetadataNotFoundForAssociation);

    //Document Analysis error
    public const string DocumentAnalysisError = nameof(DocumentAnalysisError);

    //Semantic Layer Analysis error
    public const string SemanticLayerAnalysisError = nameof(SemanticLayerAnalysisError);

    //Power bi metadata scanning error
    public const string QueriesRecoveryError = nameof(QueriesRecoveryError);
    public const string ParametersRecoveryError = nameof(ParametersRecoveryError);
    public const string SheetsRecoveryError = nameof(SheetsRecoveryError);
    public const string DashboardsRecoveryError = nameof(DashboardsRecoveryError);
    public const string DuplicateLineWarn = nameof(DuplicateLineWarn);
    /// <summary>
    /// The value is "ColumnDerivedNotFounWarn", which differs from the member name, so lookups must
    /// use this constant's text.
    /// </summary>
    public const string ColumnDerivedNotFoundWarn = "ColumnDerivedNotFounWarn";
    public const string SourceTargetColumnDifferentForStarColumn = nameof(SourceTargetColumnDifferentForStarColumn);
    public const string CouldNotFindOrDownloadReportFile = nameof(CouldNotFindOrDownloadReportFile);
    public const string ErrorDuringThePowerBiMetadataScanning = nameof(ErrorDuringThePowerBiMetadataScanning);
    public const string MissingRightsDuringThePowerBiMetadataScanning = nameof(MissingRightsDuringThePowerBiMetadataScanning);
    public const string ColumnAscendanceNotFound = nameof(ColumnAscendanceNotFound);
    public const string DatasetTablesNotFound = nameof(DatasetTablesNotFound);

    /// <summary>
    /// These parser, file, configuration and rights keys follow the scanning group without a
    /// heading of their own; each is a nameof value.
    /// </summary>
    public const string SqlParserServiceParsing = nameof(SqlParserServiceParsing);
    public const string SqlFileNotFound = nameof(SqlFileNotFound);
    public const string ProcFileNotFound = nameof(ProcFileNotFound);
    public const string MapFileNotFound = nameof(MapFileNotFound);
    public const string ConfigurationSchemaNotFound = nameof(ConfigurationSchemaNotFound);
    public const string ConfigurationServerNotFound = nameof(ConfigurationServerNotFound);
    public const string NoRightOnDatabase = nameof(NoRightOnDatabase);
    public const string ErrorJobElementChild = nameof(ErrorJobElementChild);
}
