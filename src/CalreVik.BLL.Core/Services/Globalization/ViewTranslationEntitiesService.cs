/*
 * Gives read-only access to view translation entities: each GetAll call reads every record from
 * the repository and maps the list to business objects, with no cache in between.
 */
using System.Collections.Generic;
using CalreVik.Framework.Exceptions.Functional;
using CalreVik.DAL.Repository.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Mapping.DALToBLL;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Core.Comparers;
using CalreVik.Framework.Exceptions.Technical;
using NLog;

namespace CalreVik.BLL.Core.Services.Globalization
{
    public class ViewTranslationEntitiesService : IViewTranslationEntitiesService
    {
        private readonly ViewTranslationsEntitiesDALToBLLMapper _mapper;
        private readonly IViewTranslationsEntitiesRepository _repository;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public ViewTranslationEntitiesService(
            IViewTranslationsEntitiesRepository repository,
            ViewTranslationsEntitiesDALToBLLMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
        }

        public IEnumerable<ViewTranslationEntities> GetAll()
        {
            // Nothing is cached, so every call queries the repository again and returns a newly
            // mapped list.
            return _mapper.MapList(_repository.GetAll());
        }
    }
}
