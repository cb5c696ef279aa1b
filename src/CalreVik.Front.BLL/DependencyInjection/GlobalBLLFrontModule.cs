/*
 * Top-level Autofac module that pulls in twenty-one other modules, so registering this one module
 * wires all of them. For each nested RegisterModule, Autofac calls that module's Load. The modules
 * defined alongside this one each log a debug line there, which shows their load order in the log.
 */
using Autofac;
using CalreVik.Framework.ImageProcessing.DependencyInjection;
using CalreVik.Front.BLL.DependencyInjection.ExternalAuthentication;
using CalreVik.Front.BLL.DependencyInjection.Graph;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class GlobalBLLFrontModule : Autofac.Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(GlobalBLLFrontModule));
            base.Load(builder);
            // Order matters when two modules register the same service: by Autofac's default, the
            // last registration wins on a plain resolve, so a module lower in this list overrides
            // earlier ones.
            builder.RegisterModule<PictureManagementModule>();
            builder.RegisterModule<UserAuthenticationModule>();
            builder.RegisterModule<UserPasswordActionsModule>();
            builder.RegisterModule<UserEmailingModule>();
            builder.RegisterModule<ControllerServicesModule>();
            builder.RegisterModule<UserRegistrationModule>();
            builder.RegisterModule<TagHelperModule>();
            builder.RegisterModule<HtmlHelperModule>();
            builder.RegisterModule<DataAnnotationsModule>();
            builder.RegisterModule<MetadataFileAttachmentModule>();
            builder.RegisterModule<ScheduleTriggerModelModule>();
            builder.RegisterModule<ScheduleSettingsListModelModule>();
            builder.RegisterModule<ImportCsvModelModule>();
            builder.RegisterModule<MetaModelGraphLoadingModule>();
            builder.RegisterModule<SecurityOverviewGraphLoadingModule>();
            builder.RegisterModule<ImpactAnalysisGraphLoadingModule>();
            builder.RegisterModule<AuthenticationModule>();
            builder.RegisterModule<ExportModule>();
            builder.RegisterModule<ApiModule>();
            // BrowserExtensionModule and MenuModule are internal, so code outside this assembly
            // can only reach them through this module.
            builder.RegisterModule<BrowserExtensionModule>();
            builder.RegisterModule<MenuModule>();
        }
    }
}
