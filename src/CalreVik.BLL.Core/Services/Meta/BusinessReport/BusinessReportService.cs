/*
 * Builds a business report of every metadata record reachable from one starting record by
 * following association records in both directions, and stores the reached records' ids, labels
 * and types as JSON. GenerateReport loads all report records and all associations and hands them
 * to LoadAsso. LoadAsso indexes the records by id in a Hashtable, flags the starting record for
 * both directions and walks the graph recursively, running in parallel at each level. Each
 * MetadataReport's Lock guards the checking and changing of its flags while several threads walk
 * the graph. The analysed records are then loaded as metadata instances, projected to cards and
 * saved as the result for the starting id.
 */
using System.Diagnostics;
using CalreVik.BLL.Core.Comparers;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.BusinessReport;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalreVik.BLL.Core.Entities.BusinessReport;
using CalreVik.DAL.Types.SpecializedTypes;
using Newtonsoft.Json;

namespace CalreVik.BLL.Core.Services.Meta.BusinessReport
{
    /// <summary>
    ///     Service generating business reports.
    /// </summary>
    public class BusinessReportService : IBusinessReportService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly IMetadataRecordRepository _metadataRecordRepository;
        private readonly IAssociationsRecordRepository _associationsRecordRepository;
        private readonly IMetadataTypeService _metadataTypeService;
        private readonly IMetadataInstanceService _metadataInstanceService;
        private readonly IAnalysisReportResultService _analysisReportResultService;

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="metadataRecordRepository">The metadata DAL repository to read the report records from.</param>
        /// <param name="associationsRecordRepository">The associations DAL repository to read the associations from.</param>
        /// <param name="metadataTypeService">The service to fetch metadata types with.</param>
        /// <param name="metadataInstanceService">The service to fetch metadata instances with.</param>
        /// <param name="analysisReportResultService">The service to save the report results with.</param>
        public BusinessReportService(
            IMetadataRecordRepository metadataRecordRepository,
            IAssociationsRecordRepository associationsRecordRepository,
            IMetadataTypeService metadataTypeService,
            IMetadataInstanceService metadataInstanceService,
            IAnalysisReportResultService analysisReportResultService
        )
        {
            _metadataRecordRepository = metadataRecordRepository;
            _associationsRecordRepository = associationsRecordRepository;
            _metadataTypeService = metadataTypeService;
            _metadataInstanceService = metadataInstanceService;
            _analysisReportResultService = analysisReportResultService;
          
        }

        /// <summary>
        ///     Generates the report starting from the given metadata and saves its result.
        /// </summary>
        /// <returns>The saved report result.</returns>
        public AnalysisReportResult GenerateReport( long ideFrom , long? userId)
        {
            // Only the graph loading and traversal are timed; the watch stops before the instance
            // lookup and the save, so DurationTimeTicks leaves those out.
            Stopwatch watch = Stopwatch.StartNew();
            
            List<long> specialMetadataTypeIds = LoadSpecialMetadataTypeIds();


           
            // Every association and every report record is read, whatever the starting id, so the
            // whole graph is held in memory for the walk.
            BuisnessReportAssociations datas = new BuisnessReportAssociations( _associationsRecordRepository.GetAllAssociationRecordsForBuisnessReport());
            List<MetadataReport> metaDataReports = _metadataRecordRepository.GetAllMetadataReportRecordsForBuisnessReport().ToList();
           

            // Changes the MetadataReport objects in place; the Analysed flags it sets drive the
            // filter on the next step.
            LoadAsso( metaDataReports, datas, specialMetadataTypeIds, ideFrom);
            
            
            // Keeps records analysed in at least one direction, which includes the starting
            // record, and skips null entries in the list.
            var metaDataReportscompute = metaDataReports.FindAll(mdr => mdr != null && (mdr.AnalysedAsc || mdr.AnalysedDesc));

            
            watch.Stop();
            TimeSpan elapsed = watch.Elapsed;


            // Ids are made distinct before the instance lookup, so a record listed more than once
            // yields one card.
            List<long> ids = metaDataReportscompute.Select(m => m.Id).Distinct().ToList();

            var metaDataInstances = _metadataInstanceService.GetByIdsFromDataBase(ids, true);

            // Only these fields go into the serialized report, under the names the report page
            // reads (MetadataCardViewModel); MetadataTypeId and MetadataCategoryId must have values
            // or the projection throws.
            var metadataCards  = metaDataInstances.Select( m => new { MetadataId = m.Id, DomainId=m.GetDomainId(),Label = m.GetMainLabel() , metaDataTypeId = m.MetadataTypeId.Value ,metaDataCategoryId = m.MetadataType.MetadataCategoryId.Value } ).ToList();
            
            
            // When a result already exists for the starting id, its Id is copied into the new
            // result passed to Save.
            var previous = _analysisReportResultService.GetByMetadataId(ideFrom);
            var toSave  = new AnalysisReportResult { Id = previous?.Id , CreationUserId = userId, MetadataId = ideFrom, Result = JsonConvert.SerializeObject(metadataCards), DurationTimeTicks = elapsed.Ticks };
            
            _analysisReportResultService.Save(toSave);
            
            Logger.Warn("metaDataReports count null : " + metaDataReports.Count(mdr => mdr == null));
            
            return toSave;

        }

        /// <summary>
        /// Resolves each type name to its id; .Value throws InvalidOperationException if a resolved
        /// type has no id. The list is only passed on to AddTarget while targets are expanded.
        /// </summary>
        private List<long> LoadSpecialMetadataTypeIds ()
        {
            return  new List<long>
            {
                _metadataTypeService.GetByName("Columns").Id.Value,
                _metadataTypeService.GetByName("Tables").Id.Value,
                _metadataTypeService.GetByName("View").Id.Value,
                _metadataTypeService.GetByName("Bases").Id.Value,
                _metadataTypeService.GetByName("Synonyms").Id.Value,
                _metadataTypeService.GetByName("Files").Id.Value,
                _metadataTypeService.GetByName("Servers").Id.Value,
                _metadataTypeService.GetByName("Containers").Id.Value,
                _metadataTypeService.GetByName("Informations").Id.Value,
                _metadataTypeService.GetByName("Objects").Id.Value,
                _metadataTypeService.GetByName("Dataset").Id.Value,
                _metadataTypeService.GetByName("Columns").Id.Value,
            };
            
        }

        private static void  LoadAsso( List<MetadataReport> metaDataReports, BuisnessReportAssociations assoData , List<long> specialMetadataTypeIds , long ideFrom)
        {
            Hashtable dicoMetadata = new Hashtable();
            
             foreach ( MetadataReport report in metaDataReports )
             {
                 try
                 {
                     if (!dicoMetadata.ContainsKey(report.Id))
                     {
                         dicoMetadata.Add(report.Id, report);
                     }
                 }
                 catch (NullReferenceException ex)
                 {
                     Logger.Error("LoadAsso NullReferenceException" + ex);
                 }
                 catch (Exception ex)
                 {
                     Logger.Error("LoadAsso Exception" + ex);
                 }
             }
              
            MetadataReport reportFrom = (MetadataReport)dicoMetadata[ideFrom]; 
            reportFrom.NeedAnalyseAsc = true;
            reportFrom.NeedAnalyseDesc = true; 
            
            LoadAsso(reportFrom, dicoMetadata, assoData, specialMetadataTypeIds, 0);
        }
        /// <summary>
        /// Expands one record and then recurses into its newly linked records; lvl is the recursion
        /// depth, starting at 0 for the starting record.
        /// </summary>
        private static void LoadAsso(MetadataReport report, Hashtable metaDataReports, BuisnessReportAssociations assoData,List<long> specialMetadataTypeIds, int lvl)
        {
            List<MetadataReport> reports;

            try
            {
                lock (report.Lock)
                {
                    // Returns early when both directions are analysed and neither is pending
                    // again, which stops the walk at records that have already been expanded.
                    if (report.AnalysedAsc && !report.NeedAnalyseAsc && report.AnalysedDesc && !report.NeedAnalyseDesc)
                    {
                        return;
                    }
                    
                    // NeedAnalyseAsc is cleared before the expansion, inside the lock, so another
                    // thread reaching this record sees nothing pending in this direction.
                    if (!report.AnalysedAsc && report.NeedAnalyseAsc)
                    {
                        report.NeedAnalyseAsc = false;
                        foreach (long id in GetAllSourceFor(report, assoData))
                        {
                            report.AddSource(GetReport(id, metaDataReports));
                        }

                        report.AnalysedAsc = true;
                        report.Analysed = true;
                    }

                    if (!report.AnalysedDesc && report.NeedAnalyseDesc)
                    {
                        report.NeedAnalyseDesc = false;
                        foreach (long id in GetAllTargetFor(report, assoData))
                        {
                            report.AddTarget(GetReport(id, metaDataReports), specialMetadataTypeIds);
                        }

                        report.AnalysedDesc = true;
                        report.Analysed = true;
                    }
                }

                // Picks the linked records that still have a pending direction. This check runs
                // outside the child's lock, so a child may finish in another thread first; its own
                // call then rechecks under the lock and does nothing.
                reports  = report.MetaDataReports.Where( e=> e != null &&  ( ( !e.AnalysedAsc && e.NeedAnalyseAsc) || ( !e.AnalysedDesc && e.NeedAnalyseDesc ) ) ).ToList();
                int countSubreportNull = report.MetaDataReports.Count(e => e == null);

                if( countSubreportNull != 0 )
                {
                      Logger.Info(report.Id + " lvl " + lvl + " count null " + countSubreportNull);
                }

            }
            catch (Exception ex)
            {
                Logger.Info( "LoadAsso Exception :  out parallel"+ report.Id + " " + lvl);
                Logger.Error("LoadAsso Exception  out parallel: " + ex);
                // Errors from the locked section are wrapped and rethrown. In the parallel branch
                // the caller catches and logs them, so only the starting call's own failure
                // reaches GenerateReport.
                throw new Exception("Exception LoadAsso out parallel", ex);
            }

            // From depth 40000 on, children are walked one after another. Below that, each level
            // runs its own Parallel.For, limited to ProcessorCount threads per loop, so the loops
            // nest.
            if (lvl >= 40000)
            {
                foreach (MetadataReport by in reports)
                {
                    LoadAsso(by, metaDataReports, assoData, specialMetadataTypeIds, lvl + 1);
                }
            }
            else
            {
                ParallelOptions loopOptions = new ParallelOptions
                {
                    MaxDegreeOfParallelism = Environment.ProcessorCount
                };
                Parallel.For(0, reports.Count, loopOptions, iReport =>
                {
                    try
                    {
                        LoadAsso(reports[iReport], metaDataReports, assoData, specialMetadataTypeIds, lvl + 1);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("LoadAsso Exception : " + report.Id + " " + lvl);
                        Logger.Error("LoadAsso Exception : " + ex);
                    }
                });
            }
            
        }

        /// <summary>
        /// Sources are read from TableTarget under this record's id. A missing key gives null from
        /// the Hashtable, which becomes an empty list.
        /// </summary>
        private static IEnumerable<long> GetAllSourceFor(MetadataReport report, BuisnessReportAssociations assoData)
        {
            var childId = (IEnumerable<long>)assoData.TableTarget[report.Id] ;
            return childId ?? new List<long>();
        }
        
        /// <summary>
        /// Targets are read from TableSource under this record's id, and a missing key again gives
        /// an empty list.
        /// </summary>
        private static IEnumerable<long> GetAllTargetFor(MetadataReport report, BuisnessReportAssociations assoData)
        {
            var childId = (IEnumerable<long>)assoData.TableSource[report.Id] ;
            return childId ?? new List<long>();
        }
        
        /// <summary>
        /// Returns null for ids with no loaded report record, for example an association pointing
        /// at a record absent from the report query.
        /// </summary>
        private static MetadataReport GetReport(long id, Hashtable metaDataReports)
        {
            if (!metaDataReports.ContainsKey(id))
            {
                return null;
            }

            return (MetadataReport)metaDataReports[id];
        }
    }
    
}
