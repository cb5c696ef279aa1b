/*
 * Reads resources embedded in an assembly, defaulting to the caller's assembly.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace CalreVik.Connectivity.PowerBI.Tools.Utils
{
    public static class EmbeddedResourceExtensions
    {
        public static T GetEmbeddedResource<T>(string name, Func<Stream,T> transform, Assembly assembly = null)
        {
            // The calling assembly is resolved here and passed on because inside
            // GetEmbeddedResourceStream it would be this assembly. The stream is disposed after
            // transform runs, so transform must consume it rather than return it.
            using (var stream = GetEmbeddedResourceStream(name, assembly ?? Assembly.GetCallingAssembly()))
            {
                return transform(stream);
            }
        }

        public static Stream GetEmbeddedResourceStream(string name, Assembly assembly = null)
        {
            var assemblyToUse = assembly ?? Assembly.GetCallingAssembly();
            // Lookup is by suffix: the first manifest name ending with name wins, so a short name
            // can match several resources.
            var assemblyFullName = assemblyToUse.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith(name));
            if (assemblyFullName == null)
            {
                throw new ArgumentException($"Embedded resource '{name}' not found.", nameof(name));
            }

            return assemblyToUse.GetManifestResourceStream(assemblyFullName);
        }
    }
}
