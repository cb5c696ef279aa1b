/*
 * Binds IReferenceFieldTransformationManager to its implementation class with a new instance per
 * resolve.
 */
using Autofac;
using CalreVik.BLL.Services.Abstractions.ReferenceFieldTransformationManager;
using NLog;

namespace CalreVik.BLL.Services.DependencyInjection.ReferenceFieldTransformationManager;

public class ReferenceFieldTransformationManagerModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        Logger.Debug("Loading DI module ReferenceFieldTransformationManagerModule");
        base.Load(builder);
        // The full global:: path picks the class; a bare ReferenceFieldTransformationManager here
        // would bind to the enclosing namespace of that name, not the type.
        builder.RegisterType<global::CalreVik.BLL.Services.ReferenceFieldTransformationManager.ReferenceFieldTransformationManager>()
            .As<IReferenceFieldTransformationManager>();
    }

    private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
}
