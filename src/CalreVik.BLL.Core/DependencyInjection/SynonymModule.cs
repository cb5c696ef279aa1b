/*
 * Registers the synonym repository, its two mappers and the synonym service with Autofac as
 * container-wide singletons.
 */
using Autofac;
using CalreVik.BLL.Core.Mapping.BLLToDTO;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.AISearch;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;

namespace CalreVik.BLL.Core.DependencyInjection
{
    /// <summary>
    /// Declared internal, so assemblies not granted access to this assembly's internals cannot
    /// reference the module type directly.
    /// </summary>
    internal class SynonymModule : Autofac.Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            // Written at Debug level, so the message appears only when NLog enables Debug for this
            // class's logger.
            Logger.Debug("Loading DI module " + nameof(SynonymModule));
            base.Load(builder);

            builder.RegisterType<SynonymsRecordRepository>().As<ISynonymsRecordRepository>().SingleInstance();

            builder.RegisterType<SynonymsRecordDALToBLLMapper>().SingleInstance(); 
            builder.RegisterType<SynonymBLLToDTOMapper>().SingleInstance(); 

            builder.RegisterType<SynonymService>().As<ISynonymService>().SingleInstance();
        }
    }
}
