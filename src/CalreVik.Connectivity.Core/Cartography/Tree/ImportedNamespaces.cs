// Namespaces that files of this assembly import without using a type from them; no type of
// them is in the first commit, so they are declared here, empty, for those using lines.
namespace CalreVik.Connectivity.Core.Cartography.Tree { }
namespace CalreVik.Connectivity.Common.Const { }
namespace CalreVik.Framework.Builders { }
namespace CalreVik.Framework.Logger { }
namespace CalreVik.Framework.Exceptions.Functions.Traverse { }
