using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CalreVik.BLL.Services.Connectivity.SqlParser;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using NLog;

namespace CalreVik.connectivity.SAPBODS.Elements;

/// <summary>
/// Element of a job tree (workflow, dataflow or table) read from AL_PARENT_CHILD and turned into a
/// transformation with its source and target tables.
/// </summary>
public class JobElementSapBods : SapBodsElement
{
    public JobElementSapBods(System.Data.Common.DbConnection  dbConnection, string connectionDatabaseType, ILogger  logger) : base(dbConnection, connectionDatabaseType, logger)
    {
    }

    public string Guid { get; set; }
    
    public string Comments { get; set; }
        
    public string JobGuid { get; set; }
        
        
    /// <summary>
    /// Shared by every element of one traversal, keyed by Id+Name+Usage; it stops a child already
    /// visited from being analysed again, which would otherwise recurse without end when two flows
    /// link each other.
    /// </summary>
    public Dictionary<string, JobElementSapBods> JobElementsInJob { get; set; }
    public Dictionary<string, DatastoreSapBods> DatastoresSapBods { get; set; }

    public string Type { get; set; }
    
    public string Datastore { get; set; }
    
    public string Usage { get; set; }
        
    public string Owner { get; set; }
    
    /// <summary>
    /// Children and scripts are analysed before this element is registered, so the parent must have
    /// put it into JobElementsInJob first or the shared dictionary must already be set.
    /// </summary>
    public TransformationElement AnalyseAndGetTransformationElement(EtlElementBase parent)
    {
        var jobTask = new TransformationElement()
        {
            Uid = Guid,
            Name = Name,
            ProviderComment = Comments,
            InternalIdentifiant = parent.InternalIdentifiant +"."+ Name
        };
        AnalyseChild(jobTask);
        AnalyseScript(jobTask);
        
        //Add to dictionary of jobElement
        if (!JobElementsInJob.ContainsKey(Id+Name+Usage))
        {
            JobElementsInJob.Add(Id+Name+Usage, this);
        }
        return jobTask;
    }

    private void AnalyseChild( TransformationElement transformationElement)
    {
        var sqlQuery = "SELECT DESCEN_OBJ_KEY AS ID, DESCEN_OBJ AS NAME, DESCEN_OBJ_TYPE AS TYPE, DESCEN_OBJ_USAGE AS USAGE, DESCEN_OBJ_DESC AS COMMENTS, DESCEN_OBJ_DS AS DS , DESCEN_OBJ_OWNER AS OWNER " +
                       $"FROM AL_PARENT_CHILD WHERE PARENT_OBJ_KEY ={ParameterPrefix}parentKey AND DESCEN_OBJ_TYPE in ('WorkFlow', 'DataFlow', 'Table')";
        try
        {
            var result = ExecuteSqlCommand(sqlQuery, "parentKey", Id);
            if (result != null)
            {
                while (result.Read())
                {
                    var jobElement = new JobElementSapBods(DbConnection, ConnectionDatabaseType, Logger)
                    {
                        Guid = JobGuid +'@'+ result["ID"].ToString(),
                        Id = result["ID"].ToString(),
                        Name = result["NAME"].ToString(),
                        Comments = result["COMMENTS"].ToString(),
                        Type = result["TYPE"].ToString(),
                        Usage = result["USAGE"].ToString(),
                        Datastore = result["DS"].ToString(),
                        Owner = result["OWNER"].ToString(),
                        JobGuid = JobGuid
                    };
                    //Add data flow element to a dictionnary of all elements data flow else we create infinite loop if two data job are links
                    if (!JobElementsInJob.ContainsKey(jobElement.Id+jobElement.Name+jobElement.Usage))
                    {
                        JobElementsInJob.Add(jobElement.Id+jobElement.Name+jobElement.Usage, jobElement);
                        
                        //If data flow we analyse with recursivity
                        if (jobElement.Type != "Table")
                        {
                            // Passing the same dictionaries keeps one visited set and one
                            // datastore lookup for the whole job.
                            jobElement.JobElementsInJob = JobElementsInJob;
                            jobElement.DatastoresSapBods = DatastoresSapBods;
                            var childTask = jobElement.AnalyseAndGetTransformationElement(transformationElement);
                            transformationElement.AddTargetElement(childTask);
                        }
                        //If table we add it
                        else  //create table
                        {
                            // A table whose datastore or table id is not known is dropped with no
                            // warning.
                            if (DatastoresSapBods.ContainsKey(jobElement.Datastore))
                            {
                                var datastore = DatastoresSapBods[jobElement.Datastore];
                                var table = datastore.GetTable(jobElement.Id);
                                if (table != null)
                                {
                                    var databaseElement = new DatabaseElement()
                                    {
                                        Name = datastore.Name,
                                        Technology = datastore.Technology,
                                        InternalIdentifiant = $"{datastore.Instance}.{datastore.Name}({datastore.Technology})"
                                    };
                                    var schemaElement = new SchemaElement()
                                    {
                                        Name = datastore.Name,
                                        Database = databaseElement,
                                        InternalIdentifiant = databaseElement.InternalIdentifiant +"."+ datastore.Name
                                    };
                                    var tableElement = new TableElement()
                                    {
                                        Name = table.Name,
                                        Schema = schemaElement,
                                        InternalIdentifiant = schemaElement.InternalIdentifiant +"."+ table.Name
                                    };
                                    // A usage other than "Source" or "Target" adds no link.
                                    if(jobElement.Usage == "Source")
                                        transformationElement.AddSourceElement(tableElement);
                                    else if(jobElement.Usage == "Target")
                                        transformationElement.AddTargetElement(tableElement);
                                }

                            }
                        }
                    }
                }

                result.Close();
            }
        }
        catch (Exception e)
        {
            Logger.Debug(e, "Error during AnalyseChild : job element name "+ transformationElement.Name);  
            transformationElement.MessageElements.WarningMessages.Add( new KeyValuePair<string, string>("ErrorJobElementChild", Name));
        }
    }
    /// <summary>
    /// Builds the script text of this element and links the tables and columns named in each
    /// sql('datastore', 'query'); call to this transformation.
    /// </summary>
    private void AnalyseScript (TransformationElement transformationElement)
    {
        //Get all the field for all the row.
        var scriptLignePartOrdonnee = GetListField($"SELECT Text_value from Al_LANGText where parent_objid = {ParameterPrefix}parentId order by SEQNUM", "parentId", Id);

        if (scriptLignePartOrdonnee == null)
            return;
        //Joint all the row to formed the whole script
        var script = String.Join(" ", scriptLignePartOrdonnee);
        try
        {
            //Find the sql function with regex
            var reg = new Regex(@"sql\((\'|\\\')[\w_]*(\'|\\\')\,[\s]*(\'|\\\')[\w\s_(\(\*\)=\[$\](\\\')]*(\'|\\\')\)\;");
            var sqlFunctionMAtchList = reg.Matches(script);
            foreach (Match fonction in sqlFunctionMAtchList)
            {
                // Find all the string element '[\w\s_()(*)=\[\$\]]*' previously between the ' to separate datastore and script.
                //For example in the following function sql('TDATASTORE\_W', 'SELECT COUNT( * ) FROM [$LD\_FAMILLE\_IMPORTEE] WHERE NV\_FAMILLE = \'ZDMS6Z\';'); We got:
                //'TDATASTORE\_W','SELECT COUNT( * ) FROM [$LD\_FAMILLE\_IMPORTEE] WHERE NV\_FAMILLE = \'ZDMS6Z\';' (datastore,script)
                var regValueStringEncapsulateByParenthesis = new Regex(@"('|\')[\w\s_()(*)=\[\$\](\')]*('|\')");
                //Find all match from the previous reg for the sql function string found
                var regValueStringEncapsulateByParenthesisMatch = regValueStringEncapsulateByParenthesis.Matches(fonction.Value);
                // Only a call yielding exactly two quoted parts, datastore then query, is
                // analysed; any other count is skipped silently.
                if (regValueStringEncapsulateByParenthesisMatch.Count == 2)
                {
                    //Get the value by trimming the amoung of parenthesis and "'"
                    var datalinkName = regValueStringEncapsulateByParenthesisMatch[0].Value.Trim('\\').Trim('\'').Trim('\\').Trim();
                    //Remove the \\ is special to print character that should be escape to be print. Specially the '
                    // Remove the [$ and ] because they indicate a variable and..
                    var scriptString = regValueStringEncapsulateByParenthesisMatch[1].Value.Replace("'", "").Trim('\\').Trim('\'').Trim('\\').Trim().Replace("\\", "").Replace("[$", "").Replace("]", "");

                    if (DatastoresSapBods.ContainsKey(datalinkName))
                    {
                        var datastore = DatastoresSapBods[datalinkName];
                        //Launch a sql parsing to get table and coloumn link.
                        var resultCartographyElementsSqlParsing = (new SqlParserService()).Parsing( scriptString, datastore.Technology, null );
                        CreateAssociationAfterAnalyze(transformationElement, resultCartographyElementsSqlParsing);
                    }
                    else
                    {
                        // The whole joined script is stored with the warning, not only the failing
                        // call.
                        transformationElement.MessageElements.WarningMessages.Add( new KeyValuePair<string, string>("DatasetTablesNotFound", script));
                    }
                }
            }
        }
        catch (Exception e)
        {
            Logger.Debug(e, "Error during AnalyseChild : job element name "+ transformationElement.Name);  
            transformationElement.MessageElements.WarningMessages.Add( new KeyValuePair<string, string>("ErrorJobElementChild", Name));
        }
    }
    /// <summary>
    /// Adds each parsed column as a target and its column sources as sources of the transformation.
    /// </summary>
    private void CreateAssociationAfterAnalyze(TransformationElement transformationElement,IEnumerable<ICartographyElement> resultCartographyElementsSqlParsing)
    {
        // Faire la correspondance entre les colonnes TARGET de projection avec la liste des colonnes SOURCES PROJECTIONS
        foreach (var element in resultCartographyElementsSqlParsing)
        {
            var destColumn = element as ColumnElement;
            // A non-column element is skipped; later columns in the parse result are still linked.
            if(destColumn == null) continue;
            transformationElement.AddTargetElement(element);
            foreach (var sourceCol  in destColumn.GetSourceElements()) 
            {
                var sourceColumnColumnElement = sourceCol as ColumnElement;
                // A non-column source is skipped; the other sources are still linked.
                if( sourceColumnColumnElement == null) continue; //If not column for exemple variable.. don't create the association.
                transformationElement.AddSourceElement(sourceCol);
            }
        }
    }
}
