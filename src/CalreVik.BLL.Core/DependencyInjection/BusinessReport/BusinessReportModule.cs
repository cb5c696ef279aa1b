/*
 * Registers the business report service with Autofac under its interface, with no lifetime call,
 * so the default lifetime applies.
 */
using Autofac;
using CalreVik.BLL.Core.Services.Abstractions.BusinessReport;
using CalreVik.BLL.Core.Services.Meta.BusinessReport;
using NLog;

namespace CalreVik.BLL.Core.DependencyInjection.BusinessReport
{
    public class BusinessReportModule : Module
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module BusinessReportModule");
            base.Load(builder);

            // Without SingleInstance, each resolution of IBusinessReportService builds a new
            // instance.
            builder.RegisterType<BusinessReportService>().As<IBusinessReportService>();
        }
    }
}
