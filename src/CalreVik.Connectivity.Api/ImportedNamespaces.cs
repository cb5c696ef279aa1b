// A namespace that a file of this program imports without using a type from it; no type of it
// is in the first commit, so it is declared here, empty, for that using line.
namespace CalreVik.Framework.Logging.NLog.Internal { }
namespace CalreVik.Connectivity.Starburst { }
