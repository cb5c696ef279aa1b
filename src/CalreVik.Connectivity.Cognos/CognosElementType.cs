/*
 * String constants naming Cognos element kinds, used as DataSet table names and compared with
 * class names read from the content store.
 */
namespace CalreVik.Connectivity.Cognos
{
    public class CognosElementType
    {
        public const string Module = "Module";
        public const string BaseModule = "BaseModule";
        public const string Model = "Model";
        public const string Package = "Package";
        public const string Report = "Report";
        public const string Exploration = "Exploration";
        public const string Folder = "Folder";
        public const string DataSource = "DataSource";
    }
}
