/*
 * Short string keys for import element kinds, kept as constants so callers compare against one
 * shared value.
 */
namespace CalreVik.Front.UI.Areas.Import.Constants
{
    public class TypeElementKeys
    {
        public const string Document = "Doc";
        public const string Unv = "Unv";
        public const string Unx = "Unx";
        public const string Repository = "Rep";
        public const string Semantic = "Sem";
        public const string Report = "Report";
        public const string Dashboard = "Dashboard";
    }
}
