/*
 * Base for view components that gives subclasses lazily resolved request services: the HTTP
 * context accessor, the translation provider and the navigation context manager, plus the current
 * user read from that manager.
 */
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Security;
using CalreVik.BLL.Core.Entities.Users;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.BLL.MVC.Components
{
    public abstract class CalreVikViewComponentBase : ViewComponent
    {
        private IHttpContextAccessor? _httpContextAccessor;
        private IUITranslationProvider? _translationProvider;
        private INavigationContextManager? _navigationContextManager;

        /// <summary>
        /// Each property resolves its service on first read and keeps it in the backing field for
        /// the life of this component instance.
        /// </summary>
        protected IHttpContextAccessor ContextAccessor
        {
            get { return _httpContextAccessor ??= GetService<IHttpContextAccessor>(); }
        }

        protected IUITranslationProvider UITranslationProvider
        {
            get { return _translationProvider ??= GetService<IUITranslationProvider>(); }
        }

        protected INavigationContextManager NavigationContextManager
        {
            get
            {
                return _navigationContextManager ??= GetService<INavigationContextManager>();
            }
        }
        
        public IUserExtendedInfos MetaUser()
        {
            return NavigationContextManager.User;
        }
        
        /// <summary>
        /// Reads from HttpContext.RequestServices, so it only works while a request is being
        /// handled.
        /// </summary>
        protected T GetService<T>()
        {
            return (T) HttpContext.RequestServices.GetService(typeof(T))!;
        }
    }
}
