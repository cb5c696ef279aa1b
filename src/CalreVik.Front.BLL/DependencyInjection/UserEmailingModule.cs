/*
 * Autofac module that registers the user emailing services with the container. The forgot-password
 * and account-creation services are registered under their own concrete types, while the two
 * account-creation variants and their factory are exposed only through interfaces.
 */
using Autofac;
using CalreVik.Front.BLL.Security.Emailing;
using CalreVik.Front.BLL.Security.Emailing.Abstractions;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    /// <summary>
    /// Registers the password and account-creation mail services together with the factory that
    /// chooses between the two account-creation variants.
    /// </summary>
    public class UserEmailingModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module EmailingModule");
            base.Load(builder);
            // Without an As clause, Autofac exposes this type only as itself, so consumers must
            // depend on the concrete class.
            builder.RegisterType<UserForgotPasswordMailService>();
            builder.RegisterType<AccountCreationMailService>();
            // Using As here means the service resolves only through the interface, not by its
            // concrete type.
            builder.RegisterType<AccountCreationByFinalUserMailService>().As<IAccountCreationByFinalUserMailService>();
            builder.RegisterType<AccountCreationByAnotherUserMailService>().As<IAccountCreationByAnotherUserMailService>();
            builder.RegisterType<AccountCreationMailServiceFactory>().As<IAccountCreationMailServiceFactory>();
        }
    }
}
