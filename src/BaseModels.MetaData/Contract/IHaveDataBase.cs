/*
 * Contract for nodes that expose the DataBase they belong to.
 */
namespace BaseModels.MetaData.Contract
{
    public interface IHaveDataBase
    {
        DataBase DataBase { get; set; }
    }
}
