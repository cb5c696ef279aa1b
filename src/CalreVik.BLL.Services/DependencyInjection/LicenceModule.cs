/*
 * Registers the licence management service behind its interface; since no lifetime call is made,
 * Autofac creates a new instance for every resolve or injecting consumer.
 */
using Autofac;
using CalreVik.BLL.Services.Licence;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class LicenceModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(LicenceModule)}");

			base.Load(builder);

			builder.RegisterType<LicenceManagementService>()
				.As<ILicenceManagementService>();
		}
	}
}
