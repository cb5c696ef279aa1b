/*
 * Registers translation label components with Autofac: the record repository and the service
 * through their interfaces, and the records-to-business and business-to-DTO mappers under their
 * own types, all as single instances.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.BLL.Core.Services.Globalization;

namespace CalreVik.BLL.Core.DependencyInjection
{
    public class TranslationLabelModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            // Emitted at Debug level, so it shows up only when NLog is configured to log Debug for
            // this class.
            Logger.Debug("Loading DI module " + nameof(TranslationLabelModule));
            base.Load(builder);

            builder.RegisterType<TranslationLabelsRecordRepository>().As<ITranslationLabelsRecordRepository>().SingleInstance();

            builder.RegisterType<TranslationLabelsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<TranslationLabelBLLToDTOMapper>().SingleInstance();

            builder.RegisterType<TranslationLabelService>().As<ITranslationLabelService>().SingleInstance();
        }
    }
}
