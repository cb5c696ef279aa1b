/*
 * Registers the URL provider behind its interface with Autofac's default lifetime, so each resolve
 * returns a new instance.
 */
using Autofac;
using CalreVik.BLL.Services.NavigationUrl;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class UrlProviderModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(UrlProviderModule)}");

			base.Load(builder);

			builder.RegisterType<UrlProvider>()
				.As<IUrlProvider>();
		}
	}
}
