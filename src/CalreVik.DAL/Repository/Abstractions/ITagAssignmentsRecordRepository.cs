/*
 * Read and create/update contract for TagAssignmentsRecord, adding an id lookup, two parameterless
 * list reads and a list query driven by a criteria object.
 */
using System.Collections.Generic;
using CalreVik.DAL.Criteria;
using CalreVik.DAL.Model;
using CalreVik.Framework.DAL.Base;
namespace CalreVik.DAL.Repository.Abstractions
{
    public interface ITagAssignmentsRecordRepository : IReadDataRepository<TagAssignmentsRecord>, ICreateUpdateDataRepository<TagAssignmentsRecord>
    {
        public TagAssignmentsRecord GetById(long id);
        public IList<TagAssignmentsRecord> GetAllNonDeleted();
        public IList<TagAssignmentsRecord> GetAllNonDeletedIncludingTag();
        /// <summary>
        /// The filter comes entirely from the TagAssignmentCriteria argument.
        /// </summary>
        public IList<TagAssignmentsRecord> GetAllForCriteria(TagAssignmentCriteria tagCriteria);
    }
}
