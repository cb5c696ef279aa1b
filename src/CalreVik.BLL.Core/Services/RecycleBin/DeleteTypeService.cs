/*
 * Gives business-layer access to delete-type records. Each method reads or writes records through
 * the repository and uses the mapper to convert between records and DeleteType objects in both
 * directions. The save methods copy the ids the repository assigns back onto the caller's objects,
 * and the physical deletes set those ids to null, so the objects show whether they are stored.
 */
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Entities.RecycleBin;
using CalreVik.BLL.Core.Mapping.DALToBLL.RecycleBin;
using CalreVik.BLL.Core.Services.Abstractions.RecycleBin;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;

using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.BLL.Core.Services.RecycleBin
{
    public class DeleteTypeService : IDeleteTypeService
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();

        private readonly DeleteTypesRecordDALToBLLMapper _mapper;
        private readonly IDeleteTypesRecordRepository _repository;

        public DeleteTypeService(IDeleteTypesRecordRepository repository, DeleteTypesRecordDALToBLLMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
        }

        public IEnumerable<DeleteType> GetAll()
        {
            IList<DeleteTypesRecord> records = _repository.GetAll();
            return _mapper.MapList(records);
        }

        /// <summary>
        /// Returns the mapped record. When no record exists, it returns null if allowNonExisting is
        /// set and otherwise throws MissingElementException carrying the id.
        /// </summary>
        public DeleteType GetById(long id, bool allowNonExisting = false, bool forceReload = false)
        {
            DeleteTypesRecord record = _repository.GetById(id);
            if (record != null) return _mapper.Map(record);
            if (allowNonExisting) return null;
            throw new MissingElementException(id.ToString(), typeof(DeleteType), "Unable to retrieve requested object from the database ");
        }

        public DeleteType GetByName(string deleteTypeName)
        {
            // Loads and maps every delete type on each call, then matches InternalName with an
            // ordinal case-insensitive comparison. It returns the first match, or null when none
            // matches.
            return GetAll().FirstOrDefault(dt => string.Equals(dt.InternalName, deleteTypeName, System.StringComparison.OrdinalIgnoreCase));
        }

        public void Save(DeleteType deleteType)
        {
            Logger.Trace("Attempts to save DeleteType with id " + deleteType.Id); 
            DeleteTypesRecord record = _mapper.ReverseMap(deleteType);
            _repository.Save(record);
            // Relies on the repository having set DeleteTypeId on the record during Save.
            deleteType.Id = record.DeleteTypeId;
        }

        public void SaveList(IList<DeleteType> deleteTypes)
        {
            List<DeleteTypesRecord> records = _mapper.ReverseMapList(deleteTypes);
            _repository.SaveList(records);
            // Pairs records with inputs by index, so the mapper must keep their count and order.
            // For example, an input with Id 5 must come back with DeleteTypeId 5, while an input
            // with a null Id accepts any nonzero id. These checks run after SaveList, so when one
            // fails, the items before it already have their ids updated.
            for (int i = 0; i < records.Count; i++)
            {
                var bllObject = deleteTypes[i];
                var record = records[i];
                if (record == null)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectInDatabase, "Null object returned from DAL after Save");
                if (record.DeleteTypeId == 0)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectInDatabase, "Null id or default value id returned from DAL after Save");
                if (bllObject.Id != null && bllObject.Id != record.DeleteTypeId)
                    throw new TechnicalException(TechnicalExceptionCodesEnum.UnableToSaveObjectInDatabase, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
                bllObject.Id = record.DeleteTypeId;
            }
        }

        public void DeleteListPhysical(List<DeleteType> deleteTypes)
        {
            if (deleteTypes is null)
            {
                throw new System.ArgumentNullException(nameof(deleteTypes));
            }

            // This check runs before the empty check, so a null Id anywhere fails the whole call
            // before any repository work. An empty list returns without calling the repository.
            if (deleteTypes.Any(e => e.Id is null))
            {
                throw new System.ArgumentException("Unable to delete DeleteType instance object with primary key = null");
            }

            if (!deleteTypes.Any()) return;
            Logger.Trace("Attempts to delete a list of " + deleteTypes.Count + " delete type instances"); 
            List<DeleteTypesRecord> records = _mapper.ReverseMapList(deleteTypes);
            _repository.DeleteList(records);
            // Clears the ids so the objects read as unsaved after the delete.
            foreach (var deleteType in deleteTypes)
            {
                deleteType.Id = null;
            }
        }

        public void DeletePhysical(DeleteType deleteType)
        {
            // Uses ?. so the trace can run before the null check without throwing.
            Logger.Trace("Attempts to delete deleteType with id " + deleteType?.Id); 
            if (deleteType == null)
                throw new System.ArgumentNullException(nameof(deleteType));
            if (deleteType.Id is null)
                throw new System.ArgumentException("Unable to delete DeleteType object with primary key = null");
            DeleteTypesRecord deleteTypesRecord = _mapper.ReverseMap(deleteType);
            _repository.Delete(deleteTypesRecord);
            deleteType.Id = null;
        }
    }
}
