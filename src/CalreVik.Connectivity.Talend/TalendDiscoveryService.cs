/*
 * Discovers Talend jobs on disk and turns them into treatment and transformation elements.
 * GetProjects hands off to the path provider. GetTraitements then reads every *.item file with its
 * sibling .properties file and builds one treatment per job; ExtractDataTreatment also stores that
 * job's XML component and connection nodes and its default context in a shared list. Two passes
 * over that list follow: the first turns active components into transformations attached to their
 * treatment, and the second links transformations through the connection nodes. The linking pass
 * runs only after every treatment of the project has its transformations. TestConnection only
 * checks that the root directory exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Connection;
using NLog;

namespace CalreVik.Connectivity.Talend;
public class TalendDiscoveryService : EtlDiscoveryServiceBase
{
    private readonly TalendPathProvider _provider;
    /// <summary>
    /// Shared between ExtractDataTreatment, which appends one entry per parsed job, and the two
    /// analysis passes in GetTraitements, which read it afterwards.
    /// </summary>
    private List<DataTreatment> _treatementNodeLists;

    public TalendDiscoveryService(TalendPathProvider provider, ILogger logger) : base(logger)
    {
        _provider = provider;
        _treatementNodeLists = new List<DataTreatment>();
    }

    #region connection

    public override IConnectionResult TestConnection()
    {
        var result = new ConnectionResult();
        try
        {
            // A missing directory adds no message; only an exception thrown while checking is
            // reported in ReturnMessages.
            if (Directory.Exists(_provider.PathDirectory))
            {
                result.IsConnectionOk = true;
                CloseConnection();
            }
        }
        catch (Exception ex)
        {
            result.ReturnMessages.Add(new GlobalConnectivityMessage
            {
                ComplementMessage = ex.Message,
                ScheduleMessageKey = "LoggingConnectivityError"
            });
        }
        return result;
    }

    protected override void OpenConnection()
    {
    }

    protected override void CloseConnection()
    {
    }

    protected override void ExtractProjects()
    {
    }

    protected override void ExtractTraitements()
    {
    }

    protected override void ExtractTransformations()
    {
    }

    protected override void ExtractConnections()
    {
    }

    protected override void ExtractDatasets()
    {
    }

    protected override void ExtractDatabases()
    {
    }

    protected override void ExtractFiles()
    {
    }

    protected override void ExtractParameters()
    {
    }

    protected override void ExtractLinkBetweenEntity()
    {
    }

    #endregion

    public override IEnumerable<ProjectElement> GetProjects()
    {
        // GetProject is an iterator, so the disk is scanned only when the caller enumerates the
        // result.
        return _provider.GetProject();
    }


    public override ProjectElement GetProject(string project)
    {
        return null;
    }

    public override IEnumerable<TreatmentElement> GetTraitements(ProjectElement project)
    {
        var treatmentList = new List<TreatmentElement>();
        _treatementNodeLists.Clear();
        // Searches all subfolders of the project; each .item file must have a matching .properties
        // file next to it.
        foreach (var file in Directory.EnumerateFiles(project.Folder, "*.item", SearchOption.AllDirectories))
        {
            TreatmentElement treatment = null;
            // An exception from either step, such as a missing .properties file or an unparsable
            // date, is traced and the job is skipped. A treatment is added to treatmentList only
            // after its XML nodes were stored.
            try
            {
                treatment = ExtractTreatmentInformation(project, file);
                ExtractDataTreatment(file, treatment);
                treatmentList.Add(treatment);
            }
            catch (Exception e)
            {
                Logger.Trace(e.Message);
            }
            treatment = null;
        }

        #region Analysis traitements

        // Reads _treatementNodeLists, which ExtractDataTreatment appends to and which is cleared
        // at the start of each call, so only this call's entries are analysed.
        foreach (var treatmentNodeList in _treatementNodeLists)
        {
            // Each treatment gets its own tool instance carrying its own context parameters, plus
            // the full treatment list.
            var talendAnalyseTools = new TalendAnalyseTools
            {
                TreatmentElements = treatmentList,
                ContextManager = treatmentNodeList.ContextManager
            };
            var traitement = treatmentNodeList.treatment;
            foreach (XmlNode component in treatmentNodeList.ComponentNode)
            {
                // A component is skipped only when an ACTIVATE parameter exists and its value is
                // not exactly "true" (case-sensitive); a component without ACTIVATE counts as
                // active.
                if (component.SelectSingleNode("elementParameter[@name='ACTIVATE']") != null &&
                    !component.SelectSingleNode("elementParameter[@name='ACTIVATE']").Attributes["value"].Value.Equals("true"))
                {
                    continue;
                }
                // The name prefix priority is UNIQUE_NAME, then PROCESS, then the componentName
                // attribute. For example, treatment "LoadCustomers" with UNIQUE_NAME "tMap_1"
                // gives "LoadCustomers - tMap_1".
                var etlTransformation = new TransformationElement();
                if (component.SelectSingleNode("elementParameter[@name='UNIQUE_NAME']") != null)
                {
                    etlTransformation.Name = traitement.Name + " - " + component.SelectSingleNode("elementParameter[@name='UNIQUE_NAME']").Attributes["value"].Value;
                }
                else if (component.SelectSingleNode("elementParameter[@name='PROCESS']") != null)
                {
                    etlTransformation.Name = traitement.Name + " - " + component.SelectSingleNode("elementParameter[@name='PROCESS']").Attributes["value"].Value;
                }
                else
                {
                    etlTransformation.Name = traitement.Name + " - " + component.Attributes["componentName"].Value;
                }
                if (component.Attributes["componentName"] != null)
                {
                    etlTransformation.TypeOfTreatment = component.Attributes["componentName"].Value;
                }
                // Uid is built before the LABEL override below, so it keeps the unique-name form
                // while Name may become the label. For example, with uid "u1" the Uid is
                // "u1@LoadCustomers - tMap_1" even when LABEL is "Join".
                etlTransformation.Uid = traitement.Uid + "@" + etlTransformation.Name;
                if (component.SelectSingleNode("elementParameter[@name='LABEL']") != null)
                {
                    etlTransformation.Name = traitement.Name + " - " + component.SelectSingleNode("elementParameter[@name='LABEL']").Attributes["value"].Value;
                }
                // Built from Uid rather than Name, so it also stays independent of LABEL.
                etlTransformation.InternalIdentifiant = traitement.InternalIdentifiant + "." + etlTransformation.Uid;
                talendAnalyseTools.AnalyseTransformation(etlTransformation, component, treatmentNodeList);
                etlTransformation.Treatment = traitement;
                traitement.AddTargetElement(etlTransformation);
            }
        }

        #endregion

        #region Analysis connections

        // Runs only after the loop above has added transformations to every treatment, so every
        // treatment's transformations already exist when links are resolved. No context manager is
        // set for this pass.
        foreach (var treatmentNodeList in _treatementNodeLists)
        {
            var talendAnalyseTools = new TalendAnalyseTools
            {
                TreatmentElements = treatmentList
            };
            var transformations = treatmentNodeList.treatment.TargetTransformations;
            foreach (XmlNode connectionNode in treatmentNodeList.ConnectionNode)
            {
                talendAnalyseTools.LinkTransformations(connectionNode, treatmentNodeList);
            }
        }

        #endregion

        return treatmentList;
    }

    /// <summary>
    /// Loads the job's .item XML. When a treatment is given, it records the job's component nodes,
    /// connection nodes and default-context parameters for the later analysis passes.
    /// </summary>
    private void ExtractDataTreatment(string file, TreatmentElement treatment)
    {
        var xmlDocument = new XmlDocument();
        xmlDocument.Load(file);

        var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        namespaceManager.AddNamespace("talendfile", "platform:/resource/org.talend.model/model/TalendFile.xsd");
        namespaceManager.AddNamespace("TalendMapper", "http://www.talend.org/mapper");
        namespaceManager.AddNamespace("xsi", "http://www.talend.org/properties");
        namespaceManager.AddNamespace("xmi", "http://www.omg.org/XMI");
        namespaceManager.AddNamespace("model", "http://www.talend.com/joblet.ecore");

        if (treatment != null)
        {
            var contextManager = new ContextManager(Logger);
            // The default context name is read from a joblet root first; if that gives nothing, it
            // is read from a process root.
            var defaultContext = xmlDocument.SelectSingleNode("/xmi:XMI/model:JobletProcess", namespaceManager)?.Attributes["defaultContext"].Value;
            if (string.IsNullOrEmpty(defaultContext))
            {
                defaultContext = xmlDocument.SelectSingleNode("/talendfile:ProcessType", namespaceManager)?.Attributes["defaultContext"].Value;
            }
            // The context element is matched by name anywhere in the document, without a namespace
            // prefix.
            var contextparents = xmlDocument.SelectSingleNode(".//context[@name='" + defaultContext + "']");
            if (contextparents == null)
            {
                contextparents = xmlDocument.SelectSingleNode(".//context[@name='" + defaultContext + "']");
            }
            if (contextparents != null)
            {
                // Only the parameters of the default context are loaded into this job's
                // ContextManager.
                contextManager.LoadContext(contextparents.SelectNodes("contextParameter"));
            }

            // The node lists are kept as live XmlNodeList objects, so each loaded document stays
            // in memory until GetTraitements finishes its analysis.
            _treatementNodeLists.Add(new DataTreatment
            {
                treatment = treatment,
                ConnectionNode = xmlDocument.SelectNodes(".//connection"),
                ComponentNode = xmlDocument.SelectNodes(".//node"),
                NsManager = namespaceManager,
                ContextManager = contextManager
            });
        }
    }

    /// <summary>
    /// Builds the treatment's identity (name, description, id, dates, relative path) from the
    /// .properties file matching the .item path, for example "jobs/a.item" becomes
    /// "jobs/a.properties".
    /// </summary>
    private static TreatmentElement ExtractTreatmentInformation(ProjectElement project, string file)
    {
        var xmlDocument = new XmlDocument();
        xmlDocument.Load(file.Replace(".item", ".properties"));
        TreatmentElement treatment;
        var namespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
        namespaceManager.AddNamespace("TalendProperties", "http://www.talend.org/properties");
        namespaceManager.AddNamespace("xmi", "http://www.omg.org/XMI");

        treatment = new TreatmentElement();
        // If several Property elements exist, the last one wins. If none exists, Name stays null
        // and InternalIdentifiant ends with a dot.
        foreach (XmlNode xmiElements in xmlDocument.SelectNodes(".//xmi:XMI//TalendProperties:Property", namespaceManager))
        {
            treatment.Name = xmiElements.Attributes["label"].Value;
            treatment.ProviderComment = xmiElements.Attributes["description"]?.Value;
            treatment.Uid = xmiElements.Attributes["id"].Value;
            // DateTime.Parse throws on a null value, so a missing created_date or modified_date
            // makes the caller skip this job.
            treatment.CreationDate = DateTime.Parse(xmiElements.SelectSingleNode(".//additionalProperties[@key='created_date']")?.Attributes["value"]?.Value);
            treatment.ModificationDate = DateTime.Parse(xmiElements.SelectSingleNode(".//additionalProperties[@key='modified_date']")?.Attributes["value"]?.Value);
            treatment.Project = project;
            treatment.ProjectName = project.Name;
            // Makes the path relative to the project: folder "C:\ws\P" and file
            // "C:\ws\P\process\job.item" give "\process\job.item".
            treatment.PathFile = file.Replace(project.Folder, "");
        }
        // The identifier chains the project identifier and the treatment name, for example
        // "C:\ws\P.DEMO.LoadCustomers".
        treatment.InternalIdentifiant = project.InternalIdentifiant + "." + treatment.Name;
        return treatment;
    }

    public override IEnumerable<TransformationElement> GetTransformations(ProjectElement project, IEnumerable<DatasetElement> datasets)
    {
        return null;
    }

    public override IEnumerable<ConnectionElement> GetConnections(ProjectElement project)
    {
        return null;
    }

    public override IEnumerable<DatasetElement> GetDatasets(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        return null;
    }

    public override IEnumerable<SchemaElement> GetSchemas(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        return null;
    }

    public override IEnumerable<FileElement> GetFiles(ProjectElement project, IEnumerable<ConnectionElement> connections)
    {
        return null;
    }

    public override IEnumerable<ParameterElement> GetParameters(ProjectElement project, IEnumerable<SchemaElement> schemata)
    {
        return null;
    }

    public override void LinkBetweenEntity(IEnumerable<ProjectElement> projects, IEnumerable<SchemaElement> schema)
    {

    }

    public override void AnalyseEntity(IEnumerable<ProjectElement> projects)
    {

    }

    public override void LoadContextVariable(string propertiesPath)
    {
        // Loads context variables from the given properties path into the shared ContextManager,
        // separate from the per-job context managers built during extraction.
        ContextManager.LoadGlobalContext(propertiesPath);
    }
}
