/*
 * Registers the export file components with Autofac. These are a records repository behind its
 * interface, the two mappers by concrete type, and the export file service behind its interface.
 * All of them are single instances.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO.Export;
using CalreVik.BLL.Core.Mapping.DALToBLL.Export;
using CalreVik.BLL.Core.Services.Abstractions.Export;
using CalreVik.BLL.Core.Services.Export;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Repository;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.Export
{
    public class ExportFileModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module ExportFileModule");
            base.Load(builder);

            // Only the interface is exposed, so resolving ExportFilesRecordRepository directly
            // would not find this registration.
            builder.RegisterType<ExportFilesRecordRepository>().As<IExportFilesRecordRepository>().SingleInstance();

            builder.RegisterType<ExportFilesRecordDALToBLLMapper>().SingleInstance();
            builder.RegisterType<ExportFileBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<ExportFileService>().As<IExportFileService>().SingleInstance();
        }
    }
}
