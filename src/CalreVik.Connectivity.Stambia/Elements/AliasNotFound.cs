/*
 * Holds two strings, an alias name and a path name, both set together by the constructor.
 */
namespace CalreVik.Connectivity.Stambia.Elements
{
    internal class AliasNotFound
    {
        public string AliasName { get; set; }

        public string PathName { get; set; }

        public AliasNotFound(string aliasName, string pathName)
        {
            AliasName = aliasName;
            PathName = pathName;
        }
    }
}
