/*
 * Connects Assignment business entities to AssignmentRecord rows. Reads go through the repository
 * and the mapper. Writes validate the entity, reverse-map it, persist it, then copy the stored id
 * back onto the entity. The DeleteAtNextSave flag turns a save into a delete: validation is
 * skipped and the entity's id is cleared afterwards. List saves and deletes depend on the mapper
 * keeping the input order, because ids are matched back by index.
 */
using CalreVik.BLL.Core.Entities.Tasks;
using CalreVik.BLL.Core.Mapping.DALToBLL.Task;
using CalreVik.BLL.Core.ModelValidation;
using CalreVik.BLL.Core.Services.Abstractions.Task;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.Framework.Exceptions.Technical;
using CalreVik.Framework.ModelValidation;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Task
{
	public class AssignmentService : IAssignmentService
	{
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
		private readonly AssignmentRecordDALToBLLMapper _mapper;
		private readonly IAssignmentRecordRepository _repository;
		private readonly IEntityModelErrorFactory _modelAnomalyFactory;

		public AssignmentService(IAssignmentRecordRepository repository, AssignmentRecordDALToBLLMapper mapper, IEntityModelErrorFactory modelAnomalyFactory)
		{
			this._repository = repository;
			this._mapper = mapper;
			_modelAnomalyFactory = modelAnomalyFactory;
		}
		public IEnumerable<Assignment> GetAll()
		{
			var assignments = _repository.GetAllNonDeleted();
			return _mapper.MapList(assignments);
		}

		/// <summary>
		/// A missing record returns null only while allowNonExisting is true, which is the default.
		/// With false it throws a TechnicalException.
		/// </summary>
		public Assignment GetById(long id, bool allowNonExisting = true)
		{
			var assignment = _repository.GetById(id);
			if (assignment == null)
				if (allowNonExisting)
					return null;
				else
					throw new TechnicalException(TechnicalExceptionCodesEnum.ObjectUnavailable, "The Assignment entity with id " + id + " does not exists");

			return _mapper.Map(assignment);
		}


		public void Save(Assignment assignment)
		{

			// Entities flagged for deletion skip validation, so a delete goes through even when
			// the current values would be rejected.
			if (assignment.DeleteAtNextSave == false)
			{
				Logger.Trace("Attempts to save Assignment with id " + assignment.Id);
				var modelErrors = ValidateBeforeSave(assignment).ToList();
				if (modelErrors.Any())
					throw new DataValidationException(assignment.PrintableIdentifier,
																"The object can't be saved with its current values", modelErrors);

			}
			else
			{
				Logger.Trace("Attempts to logical delete Assignment with id " + assignment.Id);
			}
			AssignmentRecord assignmentRecord = this._mapper.ReverseMap(assignment);
			_repository.Save(assignmentRecord);

			// After a delete the entity is detached: its id becomes null and the flag is reset.
			// Otherwise the id written onto the record by the repository is copied back, which
			// gives a new entity its generated key.
			if (assignment.DeleteAtNextSave)
			{
				assignment.Id = default;
				assignment.DeleteAtNextSave = false;
			}
			else
				assignment.Id = assignmentRecord.AssignmentId;

		}

		public void SaveList(IList<Assignment> assignments)
		{
			// Every non-deleted item is validated before anything is persisted, so one invalid
			// item stops the whole list from being saved.
			foreach (var item in assignments.Where(u => u.DeleteAtNextSave == false))
			{
				var modelErrors = ValidateBeforeSave(item).ToList();
				if (modelErrors.Any())
					throw new DataValidationException(item.PrintableIdentifier,
					"The object can't be saved with its current values", modelErrors);
			}

			var dals = _mapper.ReverseMapList(assignments);
			_repository.SaveList(dals);
			//reconnect BLL entities to modified DAL entities
			for (var i = 0; i < dals.Count; i++)
			{
				// Record i is paired with entity i. A null record or id 0 means the save returned
				// no usable key, and an entity that already had an id must get the same one back.
				// Any of these throws a TechnicalException.
				if (dals[i] == null)
					throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Null object returned from DAL after Save");
				if (dals[i].AssignmentId == 0)
					throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Null id or default value id returned from DAL after Save");
				if (assignments[i].Id != default)
				{
					if (assignments[i].Id != dals[i].AssignmentId)
						throw new TechnicalException(TechnicalExceptionCodesEnum.DalItemNull, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				assignments[i].Id = dals[i].AssignmentId;

			}
		}

		public IEnumerable<IEntityModelError> ValidateBeforeSave(Assignment assignment)
		{
			return assignment.Validate(_modelAnomalyFactory);
		}

		public void DeletePhysical(Assignment assignment)
		{
			Logger.Trace("Attempts to delete Assignment with id " + assignment?.Id);
			if (assignment == null)
				throw new ArgumentNullException(nameof(assignment));
			if (assignment.Id == null)
				throw new ArgumentException("Unable to delete Assignment object with primary key = null");
			// The record is reloaded by id rather than reverse-mapped, so only the entity's id
			// matters. A missing row throws before the repository delete is reached.
			AssignmentRecord assignmentRecord = _repository.GetById(assignment.Id.Value);
			if (assignmentRecord == null)
				throw new
					TechnicalException(TechnicalExceptionCodesEnum.ObjectUnavailable, "The DAL object Assignment with Id " + assignment.Id + " does not exist");
			_repository.Delete(assignmentRecord);
			assignment.Id = default;
		}
		public void DeletePhysical(long assignmentId)
		{
			// A stub holding only the id is enough, because the entity overload looks the record
			// up by that id.
			var entity = new Assignment
			{
				Id = assignmentId
			};
			this.DeletePhysical(entity);
		}
		public void DeleteListPhysical(IList<Assignment> assignments)
		{
			if (assignments == null)
				throw new ArgumentNullException(nameof(assignments));
			// Null ids are rejected before the empty check. An empty list returns without calling
			// the repository.
			if (assignments.Any(e => e.Id == null))
				throw new ArgumentException("Unable to delete Assignment object with primary key = null");
			if (!assignments.Any())
				return;
			Logger.Trace("Attempts to delete a list of " + assignments.Count + " assignments");
			// Unlike the single delete, items are reverse-mapped directly, with no check that each
			// row still exists.
			var daos = _mapper.ReverseMapList(assignments);
			_repository.DeleteList(daos);
			foreach (var doomed in assignments)
			{
				doomed.Id = null;
			}
		}

		public Assignment? GetCurrentByTaskId(long taskId)
		{
			// If several non-deleted records share the task id, the first one in repository order
			// is returned.
			var assignment = _repository.GetAllNonDeleted().FirstOrDefault(t => t.TaskId == taskId);
			if (assignment == null)
				return null;
			return _mapper.Map(assignment);
		}

		public List<long> GetAssignedTaskIdsForUser(long userId)
		{
			// TaskId is read with .Value, so a matching assignment with no task id throws
			// InvalidOperationException.
			return GetAll().Where(a=>a.UserId == userId).Select(t=>t.TaskId.Value).ToList();
		}

		public List<long> GetAssignedTaskIdsForRoles(List<long> roleIds)
		{
			// Assignments without a role are skipped, and an empty roleIds list gives an empty
			// result.
			return GetAll().Where(a => a.RoleId.HasValue && roleIds.Contains(a.RoleId.Value)).Select(t => t.TaskId.Value).ToList();
		}
	}
}
