/*
 * Registers with Autofac the pieces that serve analysis report results: a repository exposed as
 * IAnalysisReportResultsRecordRepository, a DAL-to-BLL mapper and a BLL-to-DTO mapper that can be
 * resolved only by their concrete types, and a service exposed as IAnalysisReportResultService.
 * Each registration is SingleInstance, so one object per container is shared by every consumer.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Meta;
using CalreVik.BLL.Core.Services.Meta.AnalysisReport;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.DependencyInjection;
using NLog;
using Module = Autofac.Module;

namespace CalreVik.BLL.Core.DependencyInjection
{
    /// <summary>
    /// Resgitration of DI dependencies
    /// </summary>
    public class AnalysisReportResultModule : Module
    {
        /// <summary>
        /// Static NLog logger named after this class; here it only traces when the module loads.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(Autofac.ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module AnalysisReportResultModule");
            base.Load(builder);

            //Register DAL services

            

            builder.RegisterType<AnalysisReportResultsRecordRepository>()
                .As<IAnalysisReportResultsRecordRepository>()                
                .SingleInstance();

            //Register DAL to BLL Mappers
            
            builder.RegisterType<AnalysisReportResultsRecordDALToBLLMapper>()                
                .SingleInstance();

            //Register BLL to DTO Mappers
            builder.RegisterType<AnalysisReportResultBLLToDTOMapper>()                
                .SingleInstance();


            // Register BLL services

            builder.RegisterType<AnalysisReportResultService>()
                .As<IAnalysisReportResultService>()                
                .SingleInstance();

        }
    }
}
