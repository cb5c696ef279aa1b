/*
 * Lists metadata type identifiers as string constants, grouped by area under header comments.
 * Nearly every value repeats its constant name, and the few exceptions are marked. Because const
 * values are inlined into callers, reference the constant rather than retyping its text.
 */
namespace CalreVik.Contracts.Constants.Meta
{
    public class MetadataTypesKeys
    {
        // Generic
        public const string Entities = "Entities";
        // Governance
        public const string GovernanceProject = "GovernanceProject";
        public const string Policies = "Policies";
        public const string Standards = "Standards";
        public const string Owners = "Owners";
        public const string Actors = "Actors";
        public const string Processes = "Processes";
        public const string Steps = "Steps";
        /// <summary>
        /// 'Task' here and 'Tasks' in the transformations group are distinct keys that differ only
        /// by the final s.
        /// </summary>
        public const string Task = "Task";
        // Lexicon

        public const string BusinessDomains = "BusinessDomains";
        public const string Subjects = "Subjects";
        public const string Informations = "Informations";
        public const string Lexicon = "Lexicon";
        public const string LexiconSheets = "LexiconSheets";

        // BusinessApplications

        public const string BusinessApplications = "BusinessApplications";
        public const string ApplicationInformation = "ApplicationInformation";

        // DataQuality

        public const string Controls = "Controls";
        public const string Campaigns = "Campaigns";
        public const string QualityIncidents = "QualityIncidents";
        public const string Remediations = "Remediations";

        // GDPR

        public const string ProjectsGDPR = "ProjectsGDPR";
        public const string DataTreatments = "DataTreatments";
        public const string DataCategory = "DataCategory";
        public const string TreatmentPurposes = "TreatmentPurposes";
        public const string IncidentTrackingCNIL = "IncidentTrackingCNIL";

        // Servers
        public const string Servers = "Servers";
        public const string Bases = "Bases";
        public const string DBLink = "DBLink";
        public const string Dataset = "Dataset";
        public const string Schema = "Schema";
        public const string Files = "Files";
        public const string Tables = "Tables";
        /// <summary>
        /// The constant is plural, but the value is the singular 'View'.
        /// </summary>
        public const string Views = "View";
        public const string Synonyms = "Synonyms";
        public const string Shortcuts = "Shortcuts";
        public const string Columns = "Columns";
       

        // Transformations
        public const string Projects = "Projects";
        public const string Treatments = "Treatments";
        public const string Package = "Package";
        public const string Function = "Function";
        public const string StoredProcedure = "StoredProcedure";
        public const string Streams = "Streams";
        public const string Tasks = "Tasks";
        public const string Parameters = "Parameters";
        public const string Transformations = "Transformations";

        
        
        // Interface
        public const string Interfaces = "Interfaces";

        // Analytics
        public const string Documents = "Documents";
        public const string Dashboard = "Dashboard";
        public const string Sheets = "Sheets";
        public const string SemanticLayer = "SemanticLayer";
        /// <summary>
        /// The value is 'Querys', not the constant name 'Query', so matching must use this exact
        /// spelling.
        /// </summary>
        public const string Query = "Querys";

        //Webi

        public const string Objects = "Objects";
        public const string Datasources = "Datasources";
        public const string Grids = "Grids";



        //Associations
        public const string Associations = "Associations";
    }
}
