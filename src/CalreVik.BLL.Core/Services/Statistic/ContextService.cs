/*
 * Reads, saves and physically deletes Context entities by mapping them to and from repository
 * records. Saves run without any validation step. After each save, the record's ContextId is
 * written back onto the entity. Deletes require ids and set them back to null afterwards.
 */
using CalreVik.BLL.Core.Entities.Statistic;
using CalreVik.BLL.Core.Mapping.DALToBLL.Statistic;
using CalreVik.BLL.Core.Services.Abstractions.Statistic;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.Framework.Exceptions.Technical;
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.BLL.Core.Services.Statistic
{
	public class ContextService : IContextService
	{
		private static readonly NLog.ILogger Logger = LogManager.GetCurrentClassLogger();

		private readonly ContextRecordDALToBLLMapper _mapper;
		private readonly IContextsRecordRepository _repository;

		public ContextService(
			IContextsRecordRepository repository,
			ContextRecordDALToBLLMapper mapper
		)
		{
			_repository = repository;
			_mapper = mapper;
		}

		public IEnumerable<Context> GetAll()
		{
			var results = _repository.GetAll();
			return _mapper.MapList(results);
		}

		/// <summary>
		/// A missing id returns null only when allowNonExisting is true; otherwise it throws
		/// MissingElementException.
		/// </summary>
		public Context GetById(long id, bool allowNonExisting = false, bool forceReload = false)
		{
			var result = _repository.GetById(id);
			if (result != null)
			{
				return _mapper.Map(result);
			}
			if (allowNonExisting)
			{
				return null;
			}
			throw new MissingElementException(id.ToString(), typeof(Context), "Unable to retrieve requested object from the database ");
		}

		public void Save(Context context)
		{
			Logger.Trace("Attempts to save Context with id " + context.Id);
			var contextRecord = _mapper.ReverseMap(context);
			_repository.Save(contextRecord);

			// Copies the key assigned to the record during the repository Save.
			context.Id = contextRecord.ContextId;
		}

		public void SaveList(IList<Context> contexts)
		{
			var contextRecords = _mapper.ReverseMapList(contexts);

			_repository.SaveList(contextRecords);

			// Assumes the mapped list keeps the order of contexts, so index i pairs each entity
			// with its record. The loop stops on a null record, a ContextId of 0, or an existing
			// entity id that differs from the record's. Entities before that index keep their
			// newly assigned ids.
			for (var i = 0; i < contextRecords.Count; i++)
			{
				var contextResult = contexts[i];
				var contextRecord = contextRecords[i];

				if (contextRecord == null)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Null object returned from DAL after Save");
				}

				if (contextRecord.ContextId == 0)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Null id or default value id returned from DAL after Save");
				}

				if (contextResult.Id.HasValue && contextResult.Id != contextRecord.ContextId)
				{
					throw new TechnicalException(TechnicalExceptionCodesEnum.InvalidOperation, "Id mismatch between DAL list and BLL list, unable to reassign DAL ids to BLL items");
				}

				contextResult.Id = contextRecord.ContextId;
			}
		}

		public void DeleteListPhysical(List<Context> contexts)
		{
			if (contexts == null)
			{
				throw new System.ArgumentNullException(nameof(contexts));
			}

			// Null ids are rejected before the empty-list check, so an empty list returns without
			// calling the repository.
			if (contexts.Any(e => e.Id == null))
			{
				throw new System.ArgumentException("Unable to delete Impact analysis instance object with primary key = null");
			}

			if (!contexts.Any())
			{
				return;
			}

			Logger.Trace("Attempts to delete a list of " + contexts.Count + " impact analysis instances");

			var contextRecords = _mapper.ReverseMapList(contexts);
			_repository.DeleteList(contextRecords);

			// Ids are set to null only after DeleteList succeeds.
			foreach (var e in contexts)
			{
				e.Id = null;
			}
		}

		public void DeletePhysical(Context context)
		{
			// The null-conditional access lets this log line run for a null context before the
			// ArgumentNullException is thrown.
			Logger.Trace("Attempts to delete context with id " + context?.Id);

			if (context == null)
			{
				throw new System.ArgumentNullException(nameof(context));
			}

			if (context.Id == null)
			{
				throw new System.ArgumentException("Unable to delete impactAnalysisInstance object with primary key = null");
			}

			var contextRecord = _mapper.ReverseMap(context);
			_repository.Delete(contextRecord);

			context.Id = null;
		}
	}
}
