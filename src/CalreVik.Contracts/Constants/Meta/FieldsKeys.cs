/*
 * Declares string constants for field and attribute names, grouped by blank lines into related
 * sets such as audit fields, contact details, data quality thresholds, SQL column properties and
 * report objects. Most values equal the member name, but several contain spaces or differ from it,
 * so code that compares keys should use the constant and not derive the text from the member name.
 * Because they are const, each value is copied into every assembly that references it at compile
 * time, so changing one requires rebuilding those assemblies.
 */
namespace CalreVik.Contracts.Constants.Meta;

/// <summary>
/// Contains the names of fields and custom attributes recognized by CalreVik.
/// </summary>
public static class FieldsKeys
{
    public const string Name = "Name";
    public const string Description = "Description";
    public const string DomainId = "DomainId";

    public const string IsReferenceData = "IsReferenceData";
    public const string Ranking = "Ranking";
    
    public const string ToolUrl = "ToolUrl";
    public const string ToolTechnology = "ToolTechnology";

    /// <summary>
    /// These audit keys are phrases with spaces ("Date create", "User create"), unlike the
    /// camel-case keys around them, so they cannot be rewritten as nameof without changing the
    /// stored text.
    /// </summary>
    public const string DateCreate = "Date create";
    public const string UserCreate = "User create";

    /// <summary>
    /// Same spaced form as the creation pair, so "Last date update" and "Last user update" must be
    /// matched exactly as written.
    /// </summary>
    public const string LastDateUpdate = "Last date update";
    public const string LastUserUpdate = "Last user update";

    public const string Email = "Email";

    public const string Endorsement = "Endorsement";
    public const string ContactFunction = "ContactFunction";
    public const string ContactMail = "ContactMail";
    public const string ContactName = "ContactName";
    public const string ContractDate = "ContractDate";
    public const string Location = "Location";
    public const string Service = "Service";
    public const string GDPRContractualClauses = "GDPRContractualClauses";
    public const string GDPRDate = "GDPRDate";
    public const string GeographicalArea = "GeographicalArea";
    public const string ProjectStep = "ProjectStep";
    
    public const string Category = "Category";
    public const string DescriptionDetails = "DescriptionDetails";
    public const string Document = "Document";
    public const string Picture = "Picture";
    public const string CalreVikLink = "CalreVikLink";
    public const string Documentation = "Documentation";
    public const string Details = "Details";
    public const string KPI = "KPI";
    public const string PersonalData = "PersonalData";
    public const string Attachment = "Attachment";
    public const string BusinessRule = "BusinessRule";

    public const string Synonyms = "Synonyms";
    public const string InformationType = "InformationType";
    public const string Definition = "Definition";
    public const string CommissioningDate = "CommissioningDate";
    public const string Editor = "Editor";
    public const string ReferenceData = "ReferenceData";
    public const string InputData = "InputData";
    public const string LossFigures = "LossFigures";
    public const string Number = "Number";
    public const string Prioritization = "Prioritization";
    public const string StartDate = "StartDate";
    public const string EndDate = "EndDate";
    public const string Step = "Step";
    public const string IncidentNumber = "IncidentNumber";
    public const string Responsible = "Responsible";
    public const string Phase = "Phase";
    public const string SubPhase = "SubPhase";
    public const string TransferOutsideEU = "TransferOutsideEU";
    public const string LegalBasis = "LegalBasis";
    public const string PersonConcernedCategory = "PersonConcernedCategory";
    public const string Recipients = "Recipients";
    public const string ExplanatoryDocument = "ExplanatoryDocument";
    public const string Issues = "Issues";
    public const string MainPurpose = "MainPurpose";
    public const string ElementToBeProtected = "ElementToBeProtected";
    public const string Supports = "Supports";
    public const string Informations = "Informations";
    public const string SecurityMeasures = "SecurityMeasures";
    public const string ExercisingRightsModality = "ExercisingRightsModality";
    public const string DataLimitation = "DataLimitation";
    public const string TreatmentResponsible = "TreatmentResponsible";
    public const string RiskSources = "RiskSources";
    public const string Subcontractors = "Subcontractors";
    public const string Order = "Order";
    public const string PersonalDataType = "PersonalDataType";
    public const string IPAddress = "IPAddress";
    public const string Environment = "Environment";
    public const string Hosting = "Hosting";
    public const string GeographicalLocation = "GeographicalLocation";
    public const string AutomaticIncrementation = "AutomaticIncrementation";
    public const string ValueList = "ValueList";
    public const string Link = "Link";
    public const string Published = "Published";
    public const string Type = "Type";
    public const string State = "State";
    public const string Frequency = "Frequency";

    public const string QualityValue = "QualityValue";
    public const string QualityDate = "QualityDate";

    /// <summary>
    /// Comment and CommentEnglishName hold the same value "Comment", so either constant yields the
    /// same text.
    /// </summary>
    public const string Comment = "Comment";

    /// <summary>
    /// The FrenchName and EnglishName constants hold labels in French and English rather than keys;
    /// the key for the same concept is the constant without a language suffix, here Comment.
    /// </summary>
    public const string CommentFrenchName = "Commentaire";
    public const string CommentEnglishName = "Comment";

    public const string ThresholdValue = "ThresholdValue";

    /// <summary>
    /// ThresholdValue is the key, while these French and English constants hold a name and a
    /// description for it in each language; the same key, name and description pattern repeats
    /// below for OptimumThresholdValue and ThresholdType.
    /// </summary>
    public const string ThresholdValueFrenchName = "Seuil admissible";
    public const string ThresholdValueFrenchDescription = "Seuil admissible de la qualité de données";

    public const string ThresholdValueEnglishName = "Allowable threshold";
    public const string ThresholdValueEnglishDescription = "Data quality allowable threshold";

    public const string OptimumThresholdValue = "OptimumThresholdValue";

    public const string OptimumThresholdValueFrenchName = "Seuil optimum";
    public const string OptimumThresholdValueFrenchDescription = "Seuil optimum de la qualité de données";

    public const string OptimumThresholdValueEnglishName = "Optimum threshold";
    public const string OptimumThresholdValueEnglishDescription = "Data quality optimum threshold";

    public const string ThresholdType = "ThresholdType";

    public const string ThresholdTypeFrenchName = "Type du seuil";
    public const string ThresholdTypeFrenchDescription = "type du seuil de la qualité de données";

    public const string ThresholdTypeEnglishName = "Threshold type";
    public const string ThresholdTypeEnglishDescription = "Data quality threshold type";

    public const string Alias = "Alias";
    public const string Container = "Container";

    /// <summary>
    /// "SQL type" contains a space, so like the audit keys it cannot be written as nameof(SQLType).
    /// </summary>
    public const string SQLType = "SQL type";

    public const string Technology = "Technology";
    /// <summary>
    /// ToolTechnologyOrigin, Technology and ToolTechnology all have different values, so each is a
    /// distinct key.
    /// </summary>
    public const string ToolTechnologyOrigin = "ToolTechnologyOrigin";

    public const string PositionNumber = "PositionNumber";

    public const string User = "User";
    public const string GenericId = "GenericId";

    public const string SqlStatement = "SqlStatement";
    public const string IsSecure = "IsSecure";
    public const string Owner = "Owner";

    /// <summary>
    /// IsPrimaryKey, IsIdentity and Nullable are column property keys; IsPrimaryKey is separate
    /// from the PrimaryKey key further down, whose value lacks the "Is" prefix.
    /// </summary>
    public const string IsPrimaryKey = "IsPrimaryKey";
    public const string IsIdentity = "IsIdentity";
    public const string Nullable = "Nullable";
    public const string TableOwner = "TableOwner";

    public const string TargetAccount = "TargetAccount";
    public const string TableName = "TableName";
    public const string TableSchema = "TableSchema";
    public const string TableServer = "TableServer";
    public const string Instance = "Instance";
    public const string Host = "Host";
    public const string ElementType = "ElementType";

    public const string Size = "Size";
    /// <summary>
    /// The value is "NumericPosition", not the member name, so any stored key or mapping must use
    /// this text; changing it would stop matching keys written with the current value.
    /// </summary>
    public const string NumericPrecision = "NumericPosition";
    public const string NumericScale = "NumericScale";

    public const string ProcedureLanguage = "ProcedureLanguage";
    public const string OutputType = "OutputType";

    public const string PrimaryKey = "PrimaryKey";

    public const string Uid = "Uid";

    public const string VersionName = "VersionName";
    public const string VersionNumber = "VersionNumber";

    public const string ExpressionColumn = "ExpressionColumn";

    public const string ExpressionFilter = "ExpressionFilter";

    public const string ExpressionJoin = "ExpressionJoin";

    public const string ProjectName = "ProjectName";

    public const string PhysicalName = "PhysicalName";

    public const string DataType = "DataType";

    public const string Path = "Path";

    public const string ServerName = "ServerName";

    public const string SemanticLayerType = "SemanticLayerType";
    public const string Extracted = "Extracted";

    /// <summary>
    /// These differ from DateCreate and LastDateUpdate only by the trailing " in the tool", so a
    /// prefix or contains comparison against the shorter keys would also match these.
    /// </summary>
    public const string LastDateTimeUpdateInTheTool = "Last date update in the tool";
    public const string DateTimeCreateInTheTool = "Date create in the tool";
    public const string TypeObject = "TypeObject";

    public const string Visible = "Visible";
    public const string Aggregate = "Aggregate";

    public const string Qualification = "Qualification";

    public const string FormuleSelect = "FormuleSelect";
    public const string FormuleWhere = "FormuleWhere";

    public const string ListOfValueName = "ListOfValueName";

    public const string ListOfValueValues = "ListOfValueValues";

    /// <summary>
    /// Directory, LastDirectory, DirectoryDescription and DirectoryVisible are four distinct keys;
    /// DirectoryVisible is separate from the plain Visible key.
    /// </summary>
    public const string Directory = "Directory";
    public const string LastDirectory = "LastDirectory";
    public const string DirectoryDescription = "DirectoryDescription";
    
    public const string DirectoryVisible = "DirectoryVisible";
}
