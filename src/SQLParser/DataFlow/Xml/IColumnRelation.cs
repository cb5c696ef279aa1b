/*
 * Report elements that carry a string id and a parent id.
 */
namespace SQLParser.DataFlow.Xml
{
    public interface IColumnRelation
    {
        string Id { get; set; }

        string Parent_id { get; set; }
    }
}
