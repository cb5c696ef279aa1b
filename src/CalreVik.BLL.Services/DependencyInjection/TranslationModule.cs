/*
 * Wires the translation services: a shared translation service and cache helper, one provider
 * class exposed under two interfaces, and import and export services keyed by content kind. Both
 * import keys reuse TranslationImportService but inject a different file-processing object, so a
 * caller picks keyed elements or entities by resolving with the key "KeyedElements" or "Entities".
 */
using Autofac;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization;
using CalreVik.BLL.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Globalization.Export;
using CalreVik.BLL.Services.Globalization.Import;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection
{
	public class TranslationModule : Module
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

		protected override void Load(ContainerBuilder builder)
		{
			Logger.Debug($"Loading DI module {nameof(TranslationModule)}");

			base.Load(builder);

			// SingleInstance creates one instance for the whole container, shared by every
			// consumer and thread, so any state it holds lasts as long as the container does.
			builder.RegisterType<TranslationService>()
				.As<ITranslationService>()
				.SingleInstance();

			builder.RegisterType<TranslationProvider>()
				.As<IUITranslationProvider>();

			// Second registration of the same class: each interface gets its own registration, so
			// with the default lifetime a consumer of both receives two separate instances.
			builder.RegisterType<TranslationProvider>()
				.As<IEntityTranslationProvider>();

			builder.RegisterType<TranslationFileTester>().As<ITranslationFileTester>();

			builder.RegisterType<TranslationKeyedItemFileProcessing>()
				.AsSelf();
			builder.RegisterType<TranslationKeyedItemLineTester>()
				.As<ITranslationLineTester<TranslationKeyedElementLineFacade>>();
			// WithParameter matches a constructor parameter typed ITranslationFileProcessing and
			// fills it with the keyed-item processor resolved by its concrete type; the entities
			// key below repeats this with the entity processor.
			builder.RegisterType<TranslationImportService>()
				.Keyed<ITranslationImportService>("KeyedElements")
				.WithParameter((param, b) => param.ParameterType == typeof(ITranslationFileProcessing),
					(param, context) => context.Resolve<TranslationKeyedItemFileProcessing>());

			builder.RegisterType<TranslationEntityFileProcessing>()
				.AsSelf();
			builder.RegisterType<TranslationEntityLineTester>()
				.As<ITranslationLineTester<TranslationEntityLineFacade>>();
			builder.RegisterType<TranslationImportService>()
				.Keyed<ITranslationImportService>("Entities")
				.WithParameter((param, b) => param.ParameterType == typeof(ITranslationFileProcessing),
					(param, context) => context.Resolve<TranslationEntityFileProcessing>());

			builder.RegisterType<TranslationKeyedElementsItemsExportService>()
				.Keyed<ITranslationExportService>("KeyedElements");

			builder.RegisterType<TranslationEntityItemExportService>()
				.Keyed<ITranslationExportService>("Entities");

			// Also a container-wide singleton, so every translation consumer works against the
			// same cache helper instance.
			builder.RegisterType<TranslationCacheHelper>().As<ITranslationCacheHelper>().SingleInstance();    // Singleton

			builder.RegisterType<TranslationUpdateService>().As<ITranslationUpdateService>();
		}
	}
}
