using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Environment = System.Environment;
using File = System.IO.File;
using FileMode = System.IO.FileMode;

namespace CalreVik.Framework.ApplicationInfos
{
    /// <summary>
    /// Used to retrieve the details on an assembly: build date, version, title
    /// </summary>
    public class AssemblyBuildInfosManager
    {

        private readonly Assembly _assembly;

        /// <summary>
        /// A null assembly is rejected at construction, so later methods can use it without a
        /// check.
        /// </summary>
        public AssemblyBuildInfosManager(Assembly assembly)
        {
            if (assembly == null)
            {
                throw new ArgumentNullException(nameof(assembly), "Assemby instance must be supplied");
            }
            _assembly = assembly;
        }


        public AssemblyBuildInfos GetDetails(bool getBuildType=false)
        {
            var details = new AssemblyBuildInfos();

            details.Version = GetVersion();
            details.Title = GetTitle();
            // The build date comes from the PE header timestamp and may be null; see
            // RetrieveLinkerTimestamp.
            details.BuildDate = RetrieveLinkerTimestamp();

            if (getBuildType)
            {
                // Build type is optional and is left null unless requested.
                details.BuildTypeDetails = RetrieveBuildType();
            }
            return details;
        }

        /// <summary>
        /// Gets the informations about the build mode : we seek for the type of informations provided in the DebuggableAttribute.
        /// See https://docs.microsoft.com/en-us/dotnet/api/system.diagnostics.debuggableattribute
        /// Normal debug build should have :
        /// getIsJITTrackingEnabled = true;
        /// getIsJITOptimizerDisabled = false;
        /// getIsDefaultAttribute = false;
        /// AllowEditAndContinue = false;
        /// DisableOptimizations = 256, "No code optimization is performed. The terminology is confusing here: 'JIT Optimization' is what the DebuggableAttribute() tells us and it's enabled. 'Code Optimization' is how this enum describes this setting."
        /// </summary>
        private AssemblyBuildTypeInfo RetrieveBuildType()
        {

            // Any reflection failure is wrapped in a general exception that keeps the original as
            // its inner exception.
            try
            {
                var buildTypeInfos = new AssemblyBuildTypeInfo();

                object[] attribs = _assembly.GetCustomAttributes(typeof(DebuggableAttribute), false);
                if (attribs.Length > 0)
                {
                    // This if check the presence of the specific attribute, and transforms in a readable way its informations : 
                    var debuggableAttribute = attribs[0] as DebuggableAttribute;
                    if (debuggableAttribute != null)
                    {
                        buildTypeInfos.HasDebuggableAttribute = true;

                        buildTypeInfos.IsJITOptimized = !debuggableAttribute.IsJITOptimizerDisabled;
                        buildTypeInfos.BuildType = debuggableAttribute.IsJITOptimizerDisabled ? "Debug" : "Release";
                        // Any bit shared with DebuggingModes.Default counts as full debug output;
                        // otherwise the output is reported as pdb-only.
                        buildTypeInfos.DebugOutput = (debuggableAttribute.DebuggingFlags & DebuggableAttribute.DebuggingModes.Default) != 0 ? "Full" : "pdb-only";
                    }
                }
                else
                {
                    // If we don't find this attribute, we can make the assumption we're in release mode :
                    buildTypeInfos.IsJITOptimized = true;
                    // HasDebuggableAttribute keeps its default of false in this branch.
                    buildTypeInfos.BuildType = "Release";
                }

                return buildTypeInfos;
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to retrieve build details", ex);
            }
        }

        /// <summary>
        /// This method retrieves the informations related to the linker date contained in the PE header (!= file creation date, which differs in ZIPs for instance).
        /// Found at : https://stackoverflow.com/questions/1600962/displaying-the-build-date
        /// </summary>
        public DateTime? RetrieveLinkerTimestamp()
        {
            try
            {
                // Location is empty for assemblies loaded from bytes; opening it then throws and
                // the outer catch returns null.
                string filePath = _assembly.Location;
                // Offset 60 (0x3C) in the DOS header holds the file offset of the PE signature.
                const int PeHeaderOffset = 60;
                // The linker timestamp sits 8 bytes past the PE signature, after the 4-byte
                // signature, 2-byte machine and 2-byte section count.
                const int LinkerTimestampOffset = 8;
                // Only the first 2048 bytes are read, so a PE header beyond that point makes the
                // index below throw, which gives null.
                var headerBytes = new byte[2048];
                Stream stream = null;

                try
                {
                    stream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    stream.Read(headerBytes, 0, 2048);
                }
                finally
                {
                    stream?.Close();
                }

                // Stream will be closed successfully at this point

                int peSignatureOffset = BitConverter.ToInt32(headerBytes, PeHeaderOffset);
                // The value is Unix seconds. Example: 1,500,000,000 is 17,361 days after
                // 1970-01-01.
                int secondsSince1970 = BitConverter.ToInt32(headerBytes, peSignatureOffset + LinkerTimestampOffset);
                var dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                dt = dt.AddSeconds(secondsSince1970);
                dt = dt.ToLocalTime();
                // Dates more than 20 years old or more than a month ahead are treated as invalid,
                // which also covers deterministic builds whose timestamp is a hash.
                if (dt.AddYears(20) < DateTime.Now || dt > DateTime.Now.AddMonths(1))
                {
                    return null;
                }

                return dt;
            }
            catch
            {
                return null;
            }
        }

        public string GetVersion()
        {
            try
            {
                // A missing attribute throws on index [0] inside GeAssemblytAttribute, and this
                // becomes an empty string.
                return GeAssemblytAttribute<AssemblyFileVersionAttribute>().Version;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public string GetTitle()
        {
            try
            {
                return GeAssemblytAttribute<AssemblyTitleAttribute>().Title;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private TAttribute GeAssemblytAttribute<TAttribute>() where TAttribute : Attribute
                {
            // Inherited attributes are included, and only the first match is used.
            return _assembly.GetCustomAttributes(typeof(TAttribute), true)[0] as TAttribute;
        }
    }
}
