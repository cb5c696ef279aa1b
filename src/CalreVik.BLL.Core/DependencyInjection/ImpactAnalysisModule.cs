/*
 * Registers the impact-analysis feature with Autofac as two parallel chains, one for
 * impact-analysis records and one for their visualization histories. Each chain is a repository
 * behind its interface, a DAL-to-BLL mapper, a BLL-to-DTO mapper and a service behind its
 * interface. Every registration is a single shared instance, so these eight objects live for the
 * container's lifetime.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services;
using CalreVik.BLL.Core.Services.ImpactAnalysis;
using CalreVik.DAL.Repository;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class ImpactAnalysisModule: Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug($"Loading DI module {nameof(ImpactAnalysisModule)}");

            base.Load(builder);

            
            builder.RegisterType<ImpactAnalysisRecordRepository>()
                .As<DAL.Repository.Abstractions.IImpactAnalysisRecordRepository>()
                .SingleInstance();

            builder.RegisterType<ImpactAnalysisVisualizationHistoriesRecordRepository>()
                .As<DAL.Repository.Abstractions.IImpactAnalysisVisualizationHistoriesRecordRepository>()
                .SingleInstance();


            // The four mappers are registered as their concrete classes only, so consumers must
            // depend on the class itself; there is no interface to substitute.
            builder.RegisterType<ImpactAnalysisRecordDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<ImpactAnalysisBLLToDTOMapper>()
                .SingleInstance();

            builder.RegisterType<ImpactAnalysisVisualizationHistoryDALToBLLMapper>()
                .SingleInstance();

            builder.RegisterType<ImpactAnalysisVisualizationHistoryBLLToDTOMapper>()
                .SingleInstance();


            builder.RegisterType<ImpactAnalysisService>()
                .As<Services.Abstractions.IImpactAnalysisService>()
                .SingleInstance();

            builder.RegisterType<ImpactAnalysisVisualizationHistoryService>()
                .As<Services.Abstractions.IImpactAnalysisVisualizationHistoryService>()
                .SingleInstance();
        }
    }
}
