/*
 * Read and create/update contract for UserGridOptionsRecord, extended with one lookup by a long
 * id.
 */
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface IUserGridOptionsRepository : IReadDataRepository<UserGridOptionsRecord>, ICreateUpdateDataRepository<UserGridOptionsRecord>
    {
        public UserGridOptionsRecord GetById(long id);
    }
}
