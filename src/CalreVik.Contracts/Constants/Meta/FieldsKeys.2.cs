/*
 * Gathers the string keys that name metadata fields, grouped by the comments into general fields,
 * GDPR and documentation tabs, technology-specific fields and data quality thresholds. Most values
 * equal their constant names, but several contain spaces or differ, so code must compare against
 * the literal value. The class also holds French and English display names and descriptions for
 * the comment and threshold fields; these are plain labels, not keys. Two constants, Comment and
 * CommentEnglishName, hold the same text.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public static class FieldsKeys
    {
        /// <summary>
        /// Name, Description and DomainId are compact identifiers, while the audit keys below use
        /// spaced words such as "Date create".
        /// </summary>
        public const string Name = "Name";
        public const string Description = "Description";
        public const string DomainId = "DomainId";
        public const string IsReferenceData = "IsReferenceData";
        /// <summary>
        /// The four audit values contain spaces and a lowercase second word, so a lookup by text
        /// must keep them exactly, for example "Last user update".
        /// </summary>
        public const string DateCreate = "Date create";
        public const string UserCreate = "User create";
        public const string LastDateUpdate = "Last date update";
        public const string LastUserUpdate = "Last user update";
        public const string Email = "Email";

        // GDPR
        // TAB 1
        public const string Endorsement = "Endorsement";
        public const string ContactFunction = "ContactFunction";
        public const string ContactMail = "ContactMail";
        public const string ContactName = "ContactName";
        public const string ContractDate = "ContractDate";
        public const string Location = "Location";
        public const string Service = "Service";
        /// <summary>
        /// The two GDPR-prefixed keys keep that prefix in their values, unlike the other keys in
        /// this tab.
        /// </summary>
        public const string GDPRContractualClauses = "GDPRContractualClauses";
        public const string GDPRDate = "GDPRDate";
        public const string GeographicalArea = "GeographicalArea";
        public const string ProjectStep = "ProjectStep";

        // TAB 2
        public const string Category = "Category";
        public const string DescriptionDetails = "DescriptionDetails";
        public const string Document = "Document";
        public const string Picture = "Picture";
        public const string CalreVikLink = "CalreVikLink";

        // DOCUMENTATION
        // tab1
        public const string Documentation = "Documentation";
        /// <summary>
        /// Details here is distinct from DescriptionDetails above; the two values differ, so they
        /// do not collide.
        /// </summary>
        public const string Details = "Details";
        public const string KPI = "KPI";
        public const string PersonalData = "PersonalData";
        public const string Attachment = "Attachment";
        public const string ShelfLife = "ShelfLife";
        /// <summary>
        /// SecurityMeasure is singular here, while SecurityMeasures in the GDPR third tab is
        /// plural; they are two separate keys.
        /// </summary>
        public const string SecurityMeasure = "SecurityMeasure";
        public const string Risk = "Risk";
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
        /// <summary>
        /// StartDate and EndDate hold bare names, while the mail token with the same constant name
        /// EndDate has the different value {{EndDate}}.
        /// </summary>
        public const string EndDate = "EndDate";
        public const string Step = "Step";
        public const string IncidentNumber = "IncidentNumber";
        public const string Responsible = "Responsible";
        public const string Phase = "Phase";
        public const string SubPhase = "SubPhase";

        // GDPR
        // TAB1
        public const string TransferOutsideEU = "TransferOutsideEU";
        public const string LegalBasis = "LegalBasis";
        public const string PersonConcernedCategory = "PersonConcernedCategory";
        public const string Recipients = "Recipients";

        // TAB 2
        public const string ExplanatoryDocument = "ExplanatoryDocument";
        public const string Issues = "Issues";
        public const string MainPurpose = "MainPurpose";

        // TAB 3
        public const string ElementToBeProtected = "ElementToBeProtected";
        public const string Supports = "Supports";
        /// <summary>
        /// The value keeps the plural s, so it does not match InformationType or any singular form.
        /// </summary>
        public const string Informations = "Informations";
        public const string SecurityMeasures = "SecurityMeasures";

        // TAB 4
        public const string ExercisingRightsModality = "ExercisingRightsModality";
        public const string DataLimitation = "DataLimitation";
        public const string TreatmentResponsible = "TreatmentResponsible";

        // TAB 5
        public const string RiskSources = "RiskSources";

        // TAB 6
        public const string Subcontractors = "Subcontractors";

        // Technology specific keys
        // Technology Fields
        // PowerCenter
        // IBM DataStage
        // tab2
        public const string Order = "Order";
        // tab3
        public const string PersonalDataType = "PersonalDataType";

        // hosting
        public const string IPAddress = "IPAddress";

        // INFORMATICA 
        // Tab 2
        public const string Environment = "Environment";

        public const string Hosting = "Hosting";
        public const string GeographicalLocation = "GeographicalLocation";

        // IDD Entty types for Info Custom Servers 
        public const string AutomaticIncrementation = "AutomaticIncrementation";
        /// <summary>
        /// ValueList, Link, Published and Type follow the entity type comment above; Type is
        /// distinct from TypeObject further down.
        /// </summary>
        public const string ValueList = "ValueList";
        public const string Link = "Link";
        public const string Published = "Published";
        public const string Type = "Type";

        public const string State = "State";
        public const string Frequency = "Frequency";

        // Commpund type
        public const string QualityValue = "QualityValue";
        public const string QualityDate = "QualityDate";
        /// <summary>
        /// Comment and CommentEnglishName hold the same text, Comment, so the key and the English
        /// display name coincide. CommentFrenchName is a display name, not a key.
        /// </summary>
        public const string Comment = "Comment";
        public const string CommentFrenchName = "Commentaire";
        public const string CommentEnglishName = "Comment";

        // Table F_DATAQUALITYDEFINITION
        public const string ThresholdValue = "ThresholdValue";
        /// <summary>
        /// Each threshold key is followed by four labels, a French and an English name and
        /// description, for example ThresholdValue with Seuil admissible and Allowable threshold.
        /// </summary>
        public const string ThresholdValueFrenchName = "Seuil admissible";
        public const string ThresholdValueFrenchDescription = "Seuil admissible de la qualité de données";
        public const string ThresholdValueEnglishName = "Allowable threshold";
        public const string ThresholdValueEnglishDescription = "Data quality allowable threshold";
        /// <summary>
        /// OptimumThresholdValue is a separate key from ThresholdValue; its French labels use Seuil
        /// optimum and its English ones Optimum threshold.
        /// </summary>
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
        /// <summary>
        /// The value "SQL type" holds a space and differs from the compact DataType key further
        /// down.
        /// </summary>
        public const string SQLType = "SQL type";
        public const string Technology = "Technology";
        /// <summary>
        /// PositionNumber's value is unrelated to the NumericPosition text used further down for
        /// NumericPrecision.
        /// </summary>
        public const string PositionNumber = "PositionNumber";
        public const string User = "User";
        public const string GenericId = "GenericId";
        public const string SqlStatement = "SqlStatement";
        public const string Owner = "Owner";
        /// <summary>
        /// IsPrimaryKey and IsIdentity keep their Is prefix in the value, while Nullable has none.
        /// </summary>
        public const string IsPrimaryKey = "IsPrimaryKey";
        public const string IsIdentity = "IsIdentity";
        public const string Nullable = "Nullable";
        /// <summary>
        /// The four Table keys share a Table prefix in their values, from TableOwner to
        /// TableServer, and are separate from Owner and ServerName.
        /// </summary>
        public const string TableOwner = "TableOwner";
        public const string TableName = "TableName";
        public const string TableSchema = "TableSchema";
        public const string TableServer = "TableServer";
        public const string Instance = "Instance";
        public const string Host = "Host";
        public const string ElementType = "ElementType";
        public const string Size = "Size";

        //Be carful with this name, table have already a field with name "NumericPosition"
        //Use this constant only for catch translation
        public const string NumericPrecision = "NumericPosition";
        /// <summary>
        /// NumericScale's value matches its name, unlike its partner NumericPrecision just above.
        /// </summary>
        public const string NumericScale = "NumericScale";
        // db4s
        public const string Uid = "Uid";
        //direct csv
        public const string ProviderComment = "ProviderComment";
        /// <summary>
        /// VersionName through FormuleWhere follow the direct csv comment, and each value equals
        /// its constant name.
        /// </summary>
        public const string VersionName = "VersionName";
        public const string VersionNumber = "VersionNumber";
        public const string ExpressionColumn = "ExpressionColumn";
        public const string ExpressionFilter = "ExpressionFilter";
        public const string ExpressionJoin = "ExpressionJoin";
        public const string ProjectName = "ProjectName";
        public const string DataType = "DataType";
        public const string Path = "Path";
        public const string ServerName = "ServerName";
        public const string SemanticLayerType = "SemanticLayerType";
        public const string Extracted = "Extracted";
        public const string TypeObject = "TypeObject";
        public const string Visible = "Visible";
        public const string Aggregate = "Aggregate";
        public const string Qualification = "Qualification";
        /// <summary>
        /// The Formule keys use the spelling Formule in both name and value.
        /// </summary>
        public const string FormuleSelect = "FormuleSelect";
        public const string FormuleWhere = "FormuleWhere";
        //Business Query Fields
        public const string ListOfValueName = "ListOfValueName";
        /// <summary>
        /// ListOfValueValues keeps the doubled word Values in its value.
        /// </summary>
        public const string ListOfValueValues = "ListOfValueValues";
        //DataIKU Fields
        public const string Directory = "Directory";
        /// <summary>
        /// The Directory keys all start with Directory, except LastDirectory, which puts Last
        /// first.
        /// </summary>
        public const string LastDirectory = "LastDirectory";
        public const string DirectoryDescription = "DirectoryDescription";
        public const string DirectoryVisible = "DirectoryVisible";
    }
}
