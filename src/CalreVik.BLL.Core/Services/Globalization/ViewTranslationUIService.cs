/*
 * Gives read-only access to UI view translations: each GetAll call loads every record from the
 * repository and maps the list to business objects, with no caching.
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
    public class ViewTranslationUIService : IViewTranslationUIService
    {
        private readonly ViewTranslationsUIDALToBLLMapper _mapper;
        private readonly IViewTranslationsUIRepository _repository;
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        public ViewTranslationUIService(
            IViewTranslationsUIRepository repository,
            ViewTranslationsUIDALToBLLMapper mapper)
        {
            _repository = repository;
            _mapper = mapper;
        }

        public IEnumerable<ViewTranslationUI> GetAll()
        {
            // Each call queries the repository again and maps the results, so later database
            // changes show up on the next call.
            return _mapper.MapList(_repository.GetAll());
        }
    }
}
