/*
 * Autofac module that maps three password-related services, covering resets, forgot-password
 * requests and starting a password change, to their interfaces. None sets a lifetime, so each
 * resolve yields a fresh object.
 */
using Autofac;
using CalreVik.Front.BLL.Password;
using CalreVik.Front.BLL.Security.ForgotPassword;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class UserPasswordActionsModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module UserPasswordActionsModule");
            base.Load(builder);

            builder.RegisterType<UserPasswordResetService>().As<IUserPasswordResetService>();
            builder.RegisterType<RequestForgotPasswordService>().As<IRequestForgotPasswordService>();
            builder.RegisterType<InitPasswordChangeService>().As<IInitPasswordChangeService>();
        }
    }
}
