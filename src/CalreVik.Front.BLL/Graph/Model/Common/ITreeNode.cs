/*
 * Contract for tree nodes identified by a settable string Id.
 */
namespace CalreVik.Front.BLL.Graph.Model.Common;

public interface ITreeNode
{
    string Id { get; set; }
}
