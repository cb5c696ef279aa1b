/*
 * Autofac module for web authentication: user context, authentication manager, cookie helper,
 * navigation context, rights provider and navigation rights cache, plus the listener that keeps
 * cached navigation in step with security changes.
 */
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.Front.BLL.Authentication;
using CalreVik.Front.BLL.Authentication.NavigationContext;
using CalreVik.Front.BLL.EventListener;
using NLog;

namespace CalreVik.Front.BLL.DependencyInjection
{
    public class WebAuthenticationModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();
        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module WebAuthenticationModule");
            base.Load(builder);

            builder.RegisterType<UserContextManager>().As<IUserContextManager>();
            builder.RegisterType<WebAuthenticationManager>().As<IAuthenticationManager>();
            builder.RegisterType<AuthenticationCookieHelper>().As<IAuthenticationCookieHelper>();
            // InstancePerLifetimeScope gives one manager per lifetime scope, so every consumer
            // within a scope shares its state; the context and rights provider below do the same.
            builder.RegisterType<WebNavigationContextManager>().As<INavigationContextManager>().InstancePerLifetimeScope();
            builder.Register(c => new CalreVik.BLL.Core.Authentication.WebNavigationContext()).InstancePerLifetimeScope();
            builder.RegisterType<WebActiveUserRightsProvider>().As<IActiveUserRightsProvider>().InstancePerLifetimeScope();
            // InstancePerDependency makes every consumer receive its own new cache object.
            builder.Register(c => new NavigationRightsCache()).InstancePerDependency();
            // Registered as IStartable and SingleInstance, so Autofac builds one listener and
            // calls its Start when the container is built, subscribing it to entity events once
            // for the container's life.
            builder.RegisterType<SecurityChangeListenerForCurrentUser>().As<IStartable>().SingleInstance();
            
        }
    }
}
