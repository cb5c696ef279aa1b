/*
 * Registers the tag management and tag assignment services behind their interfaces; both use
 * Autofac's default lifetime, so a consumer that injects both gets fresh, separate instances of
 * each.
 */
using Autofac;
using CalreVik.BLL.Services.Tags;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class TagModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(TagModule)}");

			base.Load(builder);

			builder.RegisterType<TagManagementService>()
				.As<ITagManagementService>();
			builder.RegisterType<TagAssignmentManagementService>()
				.As<ITagAssignmentManagementService>();
		}
	}
}
