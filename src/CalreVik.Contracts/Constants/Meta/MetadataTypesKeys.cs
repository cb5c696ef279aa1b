namespace CalreVik.Contracts.Constants.Meta
{
    /// <summary>
    /// classe de référence des identifiants des entité métier du méta (par exemple: Test, Elément, ...).
    /// </summary>
    public class MetadataTypesKeys
    {
        #region Métamodèle

        /// <summary>
        /// Values are const, so they are copied into every assembly that uses them at build time,
        /// and changing one means rebuilding those assemblies. Member names do not always match
        /// their values (Views holds "View", Query holds "Querys", and Task and Tasks are two
        /// distinct keys), so reference the constant rather than typing the text or deriving it
        /// from the member name.
        /// </summary>
        public const string GovernanceProject = "GovernanceProject";

        /// <summary>
        /// Nom de l'entité métier policy
        /// </summary>
        public const string Policies = "Policies";

        /// <summary>
        /// Nom de l'entité métier standard
        /// </summary>
        public const string Standards = "Standards";

        /// <summary>
        /// Nom de l'entité métier owner
        /// </summary>
        public const string Owners = "Owners";

        /// <summary>
        /// Nom de l'entité métier process
        /// </summary>
        public const string Processes = "Processes";

        /// <summary>
        /// Nom de l'entité métier step
        /// </summary>
        public const string Steps = "Steps";

        /// <summary>
        /// Nom de l'entité métier Task
        /// </summary>
        public const string Task = "Task";

        /// <summary>
        /// Nom de l'entité métier business domain
        /// </summary>
        public const string BusinessDomains = "BusinessDomains";

        /// <summary>
        /// Nom de l'entité métier subject
        /// </summary>
        public const string Subjects = "Subjects";

        /// <summary>
        /// Nom de l'entité métier information
        /// </summary>
        public const string Informations = "Informations";

        /// <summary>
        /// Nom de l'entité métier business application
        /// </summary>
        public const string BusinessApplications = "BusinessApplications";

        /// <summary>
        /// Nom de l'entité métier ApplicationInformation
        /// </summary>
        public const string ApplicationInformation = "ApplicationInformation";

        /// <summary>
        /// Nom de l'entité métier control
        /// </summary>
        public const string Controls = "Controls";

        /// <summary>
        /// Nom de l'entité métier campaign
        /// </summary>
        public const string Campaigns = "Campaigns";

        /// <summary>
        /// Nom de l'entité métier Quality incident
        /// </summary>
        public const string QualityIncidents = "QualityIncidents";

        /// <summary>
        /// Nom de l'entité métier Remediation
        /// </summary>
        public const string Remediations = "Remediations";

        #endregion

        #region GDPR

        /// <summary>
        /// Nom de l'entité métier Project GDPR
        /// </summary>
        public const string ProjectsGDPR = "ProjectsGDPR";

        /// <summary>
        /// Nom de l'entité métier DataTreatment
        /// </summary>
        public const string DataTreatments = "DataTreatments";

        /// <summary>
        /// Nom de l'entité métier DataCategory
        /// </summary>
        public const string DataCategory = "DataCategory";

        /// <summary>
        /// Nom de l'entité métier TreatmentPurposes
        /// </summary>
        public const string TreatmentPurposes = "TreatmentPurposes";

        /// <summary>
        /// Nom de l'entité métier IncidentTrackingCNIL
        /// </summary>
        public const string IncidentTrackingCNIL = "IncidentTrackingCNIL";


        #endregion
        #region Databases

        /// <summary>
        /// Nom de l'entité métier server
        /// </summary>
        public const string Servers = "Servers";

        /// <summary>
        /// Nom de l'entité métier container
        /// </summary>
        public const string Containers = "Containers";

        /// <summary>
        /// Nom de l'entité métier base
        /// </summary>
        public const string Bases = "Bases";

        /// <summary>
        /// Nom de l'entité métier DBLink
        /// </summary>
        public const string DBLink = "DBLink";

        /// <summary>
        /// Nom de l'entité métier dataset
        /// </summary>
        public const string Dataset = "Dataset";

        /// <summary>
        /// Nom de l'entité métier schema
        /// </summary>
        public const string Schema = "Schema";

        /// <summary>
        /// Nom de l'entité métier file
        /// </summary>
        public const string Files = "Files";

        /// <summary>
        /// Nom de l'entité métier table
        /// </summary>
        public const string Tables = "Tables";

        /// <summary>
        /// Nom de l'entité métier view
        /// </summary>
        public const string Views = "View";

        /// <summary>
        /// Nom de l'entité métier Synonyms
        /// </summary>
        public const string Synonyms = "Synonyms";

        /// <summary>
        /// Nom de l'entité métier column
        /// </summary>
        public const string Columns = "Columns";

        /// <summary>
        /// Nom de l'entité métier Project
        /// </summary>
        public const string Projects = "Projects";

        #endregion

        #region Traitements
        /// <summary>
        /// Nom de l'entité métier Treatment
        /// </summary>
        public const string Treatments = "Treatments";


        /// <summary>
        /// Nom de l'entité métier Package
        /// </summary>
        public const string Package = "Package";

        /// <summary>
        /// Nom de l'entité métier Function
        /// </summary>
        public const string Function = "Function";

        /// <summary>
        /// Nom de l'entité métier StoredProcedure
        /// </summary>
        public const string StoredProcedure = "StoredProcedure";

        /// <summary>
        /// Nom de l'entité métier Stream
        /// </summary>
        public const string Streams = "Streams";

        /// <summary>
        /// Nom de l'entité métier Task
        /// </summary>
        public const string Tasks = "Tasks";

        /// <summary>
        /// Nom de l'entité métier Parameter
        /// </summary>
        public const string Parameters = "Parameters";

        /// <summary>
        /// Nom de l'entité métier Transformation
        /// </summary>
        public const string Transformations = "Transformations";

        /// <summary>
        /// Nom de l'entité métier Interface
        /// </summary>
        public const string Interfaces = "Interfaces";
        #endregion

        #region Dataprep

        /// <summary>
        /// Key of the Dataprep region. Like every identifier in this class, its value must stay
        /// distinct from the others, or two entity types could not be told apart.
        /// </summary>
        public const string Shortcuts = "Shortcuts";

        /// <summary>
        /// Singular, unlike most keys here. The value is the exact text, with no plural form
        /// derived from it.
        /// </summary>
        public const string DataProduct = "DataProduct";

        #endregion
        #region Reports
        /// <summary>
        /// Nom de l'entité métier Document
        /// </summary>
        public const string Documents = "Documents";

        /// <summary>
        /// Nom de l'entité métier Dashboard
        /// </summary>
        public const string Dashboard = "Dashboard";

        /// <summary>
        /// Nom de l'entité métier Sheet
        /// </summary>
        public const string Sheets = "Sheets";

        /// <summary>
        /// Nom de l'entité métier SemanticLayer
        /// </summary>
        public const string SemanticLayer = "SemanticLayer";

        /// <summary>
        /// Nom de l'entité métier Query
        /// </summary>
        public const string Query = "Querys";

        /// <summary>
        /// Nom de l'entité métier Object
        /// </summary>
        public const string Objects = "Objects";

        /// <summary>
        /// Nom de l'entité métier Datastore
        /// </summary>
        public const string Datastore = "Datastore";
        #endregion

        #region Workflow
        /// <summary>
        /// Nom de l'entité métier Workflow
        /// </summary>
        public const string Workflow = "Workflow";
        #endregion
    }
}
