/*
 * Gives a tree node a string identifier that can be both read and set.
 */
namespace CalreVik.Front.BLL.Graph.Model.Common
{
    public interface ITreeNode
    {
        string Id { get; set; }
    }
}
