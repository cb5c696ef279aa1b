/*
 * Holds build-mode flags read from an assembly's DebuggableAttribute and prints them as one line
 * of text.
 */
namespace CalreVik.Framework.ApplicationInfos
{
    public class AssemblyBuildTypeInfo
    {
        public bool HasDebuggableAttribute { get; set; } = false;
        
        public bool IsJITOptimized = false;
        /// <summary>
        /// Debug or Release
        /// </summary>
        public string BuildType { get; set; }
        /// <summary>
        /// Full or PdbOnly
        /// </summary>
        public string DebugOutput { get; set; }

        public string ToFormattedString(bool html=false)
        {
            // Booleans print as True or False, and a null BuildType or DebugOutput prints as empty
            // text.
            return $"Build type : {BuildType}, optimized : {IsJITOptimized}, debuggable : {HasDebuggableAttribute}, debug output : {DebugOutput}";
        }
    }
}
