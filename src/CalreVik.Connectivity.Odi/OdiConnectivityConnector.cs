/*
 * Builds cartography results for an ODI source through the injected discovery service, at two
 * depths. Discover collects only projects and folders, then attaches each project's traitements to
 * give a light listing. EtlTraverse collects every ETL element kind and keeps one project and one
 * traitement chosen by a composite identifier. It then links and analyses that project and returns
 * it alone.
 */
using CalreVik.Connectivity.Core.Cartography.Etl;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Result;

namespace CalreVik.Connectivity.Odi;

public partial class OdiConnectivityConnector : EtlConnectivityConnectorBase
{
    public OdiConnectivityConnector(IEtlDiscoveryService discoveryService, CalreVik.Connectivity.Models.Parameter.ConnectivityParameters parameters, NLog.ILogger logger = null) : base(discoveryService, parameters, logger)
    {
    }

    /// <summary>
    /// projectId holds a project Uid first and a traitement Uid last, separated by '|'. For
    /// example, "P1|T7" selects project P1 and traitement T7, and the added '|' keeps "P1" from
    /// also matching a project "P10".
    /// </summary>
    protected override ICartographyResult EtlTraverse(string projectId)
    {
        try
        {
            Logger.Info("Processing data from ODI");
            var result = new CartographyResult();

            DiscoveryService.CollectData(
                EtlElementsEnum.Projects | EtlElementsEnum.Folders | EtlElementsEnum.Traitements
                | EtlElementsEnum.Modeles | EtlElementsEnum.Datastores | EtlElementsEnum.Datasets
                | EtlElementsEnum.Transformations | EtlElementsEnum.Mappings | EtlElementsEnum.Filters);

            var projects = DiscoveryService.GetProjects().ToList();
            var selectedProjects = projects
                .Where(p => projectId.StartsWith(p.Uid + "|"))
                .ToList();

            var schemas = new List<Models.Cartography.Elements.Databases.SchemaElement>();

            Logger.Debug($"Processing project {projectId}");
            // If no project matched, indexing [0] throws; the catch logs that exception and
            // rethrows it.
            var selectedTStages = DiscoveryService.GetTraitements(selectedProjects[0])
                                                .Where(t => projectId.EndsWith("|" + t.Uid)).ToList();
            selectedProjects[0].AddTargetElements(selectedTStages);
            // ToList forces the transformations sequence to be enumerated; the returned list is
            // not kept.
            DiscoveryService.GetTransformations(selectedProjects[0], null).ToList();

            // The schema list is passed empty.
            DiscoveryService.LinkBetweenEntity(selectedProjects, schemas);
            DiscoveryService.AnalyseEntity(selectedProjects);

            result.AddElement(selectedProjects[0]);

            Logger.Info("End of data processing from ODI");
            return result;
        }
        catch (Exception exception)
        {
            Logger.Error(exception.Message + " " + exception.StackTrace);
            throw;
        }
    }

    public override ICartographyResult Discover()
    {
        try
        {
            Logger.Info("Processing data from ODI");
            var result = new CartographyResult();

            // Only projects and folders are collected here, unlike the full element set in
            // EtlTraverse.
            DiscoveryService.CollectData(EtlElementsEnum.Projects | EtlElementsEnum.Folders);

            var projects = DiscoveryService.GetProjects().ToList();

            Logger.Debug("Processing project");
            foreach (var project in projects)
            {
                project.AddTargetElements(DiscoveryService.GetTraitements(project));

                result.AddElement(project);
            }

            Logger.Info("End of data processing from ODI.");

            return result;
        }
        catch (Exception exception)
        {
            Logger.Error(exception);
            throw;
        }
    }

    /// <summary>
    /// Returns an empty result whatever the identifier.
    /// </summary>
    public override ICartographyResult ExtendDiscover(string identifiant)
    {
        return new CartographyResult();
    }
}
