/*
 * Registers the file system services in Autofac: the file and directory managers, the zip archive
 * manager and the two flat file readers. Each gets a new instance per resolution, the Autofac
 * default. Loading the module is logged at debug level, so the log shows whenever a container
 * builder takes it in.
 */
using Autofac;
using CalreVik.Framework.FileSystem.FileArchive;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;

namespace CalreVik.Framework.FileSystem.DependencyInjection
{
    /// <summary>
    /// Files, directories, archives and flat file readers
    /// </summary>
    public class FileSystemOperationsModule : Module
    {
        private static readonly NLog.ILogger Logger = NLog.LogManager.GetCurrentClassLogger();

        protected override void Load(ContainerBuilder builder)
        {
            Logger.Debug("Loading DI module " + nameof(FileSystemOperationsModule));
            base.Load(builder);
            builder.RegisterType<FileManager>().As<IFileManager>();
            builder.RegisterType<DirectoryManager>().As<IDirectoryManager>();
            builder.RegisterType<ZipManager>().As<IArchiveManager>();
            builder.RegisterType<FlatFileToObjectsReaderService>().As<IFileToObjectsReaderService>();
            builder.RegisterType<FlatFileToDataTableReaderService>().As<IFileToDataTableReaderService>();
        }
    }
}
