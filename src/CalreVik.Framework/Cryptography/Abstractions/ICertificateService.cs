using System.IO;

namespace CalreVik.Framework.Cryptography.Abstractions
{
    /// <summary>
    /// Creates PFX certificates, either written to a file or held in memory.
    /// </summary>
    public interface ICertificateService
    {
        /// <summary>
        /// Allows you to make a PFX format certificate, storing it in the specified directory
        /// </summary>
        void MakeCert(string fullPath, string cn, string password);

        /// <summary>
        /// Allows you to make a certificate and store it in a memory streams, which can be used afterward to write or provide the stream.
        /// </summary>
        MemoryStream MakeCertInMemory(string cn, string password);
    }
}
