// Stand-in for the Microsoft.PowerBI.Packaging package (not served by the registry here).
// Holds only what the code calls: open a .pbix (a zip package) and read its DataModel part.
using System.IO.Compression;

namespace Microsoft.PowerBI.Packaging
{
    public interface IStreamablePowerBIPackagePartContent
    {
        Stream GetStream();
    }

    public interface IPowerBIPackage : IDisposable
    {
        /// <summary>
        /// The "DataModel" part, or null when the package has none.
        /// </summary>
        IStreamablePowerBIPackagePartContent DataModel { get; }
    }

    public static class PowerBIPackager
    {
        public static IPowerBIPackage Open(Stream packageStream)
        {
            return new ZipPowerBIPackage(new ZipArchive(packageStream, ZipArchiveMode.Read, leaveOpen: true));
        }

        private sealed class ZipPowerBIPackage : IPowerBIPackage
        {
            private readonly ZipArchive _archive;

            public ZipPowerBIPackage(ZipArchive archive)
            {
                _archive = archive;
                var entry = archive.GetEntry("DataModel");
                DataModel = entry == null ? null : new ZipPart(entry);
            }

            public IStreamablePowerBIPackagePartContent DataModel { get; }

            public void Dispose()
            {
                _archive.Dispose();
            }
        }

        private sealed class ZipPart : IStreamablePowerBIPackagePartContent
        {
            private readonly ZipArchiveEntry _entry;

            public ZipPart(ZipArchiveEntry entry)
            {
                _entry = entry;
            }

            public Stream GetStream()
            {
                return _entry.Open();
            }
        }
    }
}
