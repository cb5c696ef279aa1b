/*
 * Autofac module that maps the user management services to their interfaces: the user management
 * service itself, password hashing and password policy, picture update and picture read, and
 * per-user metadata rights. Picture update and picture read are separate registrations backed by
 * separate classes. All use the default lifetime, so each resolve creates a new object.
 */
using Autofac;
using CalreVik.Front.BLL.Security.UserManagement;
using CalreVik.Front.BLL.Security.UserManagement.Password;
using NLog;
using CalreVik.Front.BLL.Security.UserManagement.UserPicture;
using CalreVik.Front.BLL.Security.UserMetadataRights;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class UserRegistrationModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module UserRegistrationModule");
            base.Load(builder);

            builder.RegisterType<UserManagementService>().As<IUserManagementService>();
            builder.RegisterType<UserPasswordHashService>().As<IUserPasswordHashService>();
            builder.RegisterType<UserPasswordPolicyService>().As<IUserPasswordPolicyService>();
            builder.RegisterType<UserPictureUpdateService>().As<IUserPictureUpdateService>();
            builder.RegisterType<UserPictureService>().As<IUserPictureService>();
            builder.RegisterType<UserMetadataRightsService>().As<IUserMetadataRightsService>();
        }
    }
}
