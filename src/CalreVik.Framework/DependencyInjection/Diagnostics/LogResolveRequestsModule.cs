/*
 * Writes a Trace log line for every service resolution by hooking each component registration's
 * pipeline while that pipeline is being built.
 */
using Autofac;
using Autofac.Core;
using Autofac.Core.Registration;
using Autofac.Core.Resolving.Pipeline;

namespace CalreVik.Framework.DependencyInjection.Diagnostics
{
    /// <summary>
    /// Traces every resolution made by the container (NLog level Trace)
    /// </summary>
    public class LogResolveRequestsModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void AttachToComponentRegistration(IComponentRegistryBuilder componentRegistry, IComponentRegistration registration)
        {
            registration.PipelineBuilding += (sender, pipeline) =>
            {
                // Runs at the start of the registration pipeline, before the instance is produced;
                // next(context) must be called, or the resolution stops here.
                pipeline.Use(PipelinePhase.RegistrationPipelineStart, (context, next) =>
                {
                    Logger.Trace("Resolving {0}", context.Service);
                    next(context);
                });
            };
        }
    }
}
