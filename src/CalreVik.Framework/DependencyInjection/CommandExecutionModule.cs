/*
 * Registers CommandExecution as ICommandExecution in Autofac and logs at Debug when the module
 * loads. No lifetime is set, so Autofac's default applies and every resolution, even within one
 * scope, gets a new executor.
 */
using Autofac;
using CalreVik.Framework.CommandExecutions;

namespace CalreVik.Framework.DependencyInjection
{
    /// <summary>
    /// Execution of external commands; a new executor per resolution
    /// </summary>
    public class CommandExecutionModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(CommandExecutionModule));
            base.Load(builder);
            builder.RegisterType<CommandExecution>().As<ICommandExecution>();
        }
    }
}
