/*
 * Base view component that lazily gets the HTTP context accessor, UI translation provider and
 * navigation context manager. Each is taken from the current request's service provider the first
 * time its property is read, then cached in a field for the rest of the component's life.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;


namespace CalreVik.Front.BLL.MVC.Components
{
    public abstract class CalreVikViewComponentBase : ViewComponent
    {
        #region Fields

        /// <summary>
        /// These fields start as null! and are filled by the properties on first read. Reading a
        /// property before a request is bound fails, because GetService goes through HttpContext.
        /// </summary>
        private IHttpContextAccessor _httpContextAccessor = null!;

        private IUITranslationProvider _translationProvider = null!;
        private INavigationContextManager _navigationContextManager = null!;

        #endregion

        #region Properties

        protected IHttpContextAccessor ContextAccessor => this._httpContextAccessor ?? (this._httpContextAccessor = GetService<IHttpContextAccessor>());

        protected IUITranslationProvider UITranslationProvider => this._translationProvider ?? (this._translationProvider = GetService<IUITranslationProvider>());

        protected INavigationContextManager NavigationContextManager => this._navigationContextManager ?? (this._navigationContextManager = GetService<INavigationContextManager>());

        #endregion

        #region Methods

        /// <summary>
        /// Returns the navigation context manager's user, resolving that manager on the first call.
        /// </summary>
        public IUserExtendedInfos MetaUser()
        {
            return NavigationContextManager.User;
        }

        protected TService GetService<TService>()
        {
            // An unregistered service makes RequestServices.GetService return null, so reference
            // types come back as null. Value types would fail on the cast.
            return (TService)this.HttpContext.RequestServices.GetService(typeof(TService))!;
        }

        #endregion
    }
}
