/*
 * Root Autofac module for the front-end business layer: loading it pulls in every listed
 * sub-module, so a host registers only this one. Order matters only where two modules register the
 * same service, since Autofac then uses the last registration as the default.
 */
using Autofac;
using CalreVik.Front.BLL.DependencyInjection.Graph;
using CalreVik.Front.BLL.DependencyInjection.ExternalAuthentication;
using NLog;
using CalreVik.Framework.ImageProcessing.DependencyInjection;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class GlobalBLLFrontModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module GlobalBLLFrontModule");
            base.Load(builder);

            // Autofac runs each nested module's Load against this same builder when this module is
            // loaded.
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
            builder.RegisterModule<ImportCsvModelModule>();
            builder.RegisterModule<MetaModelGraphLoadingModule>();
            builder.RegisterModule<SecurityOverviewGraphLoadingModule>();
            builder.RegisterModule<ImpactAnalysisGraphLoadingModule>();
            builder.RegisterModule<AuthenticationModule>();
            builder.RegisterModule<ExportModule>();
        }
    }
}
