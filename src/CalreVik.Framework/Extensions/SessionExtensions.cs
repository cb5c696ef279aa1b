/*
 * Extension methods on IHttpContextAccessor that keep values in the current request's session,
 * objects as JSON strings and longs as invariant-culture text. Each method reaches the session
 * through GetSession. When there is no current context, it does nothing or returns a default.
 */
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace CalreVik.Framework.Extensions
{
    /// <summary>
    /// Reads and writes elements of the current user's session, stored as JSON
    /// </summary>
    public static class SessionExtensions
    {
        /// <summary>
        /// Reference loops are left out of the JSON instead of making serialization throw.
        /// </summary>
        private static readonly JsonSerializerSettings SerializerSettings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        private static ISession GetSession(IHttpContextAccessor httpContextAccessor)
        {
            return httpContextAccessor?.HttpContext?.Session;
        }

        /// <summary>
        /// True when there is a current request whose session can be used
        /// </summary>
        public static bool SessionIsAvailable(this IHttpContextAccessor httpContextAccessor)
        {
            var context = httpContextAccessor?.HttpContext;
            // Checks the session feature first, because reading HttpContext.Session throws when no
            // session middleware is configured.
            if (context?.Features.Get<Microsoft.AspNetCore.Http.Features.ISessionFeature>()?.Session == null) return false;
            return context.Session.IsAvailable;
        }

        public static void SetElementInSession<T>(this IHttpContextAccessor httpContextAccessor, string key, T element)
        {
            var session = GetSession(httpContextAccessor);
            if (session == null) return;
            session.SetString(key, JsonConvert.SerializeObject(element, SerializerSettings));
        }

        public static T GetElementInSession<T>(this IHttpContextAccessor httpContextAccessor, string key)
        {
            var value = GetSession(httpContextAccessor)?.GetString(key);
            // A missing key gives default(T), e.g. null for a class or 0 for int; stored JSON that
            // doesn't fit T makes deserialization throw.
            return value == null ? default : JsonConvert.DeserializeObject<T>(value, SerializerSettings);
        }

        public static bool KeyExistsInSession(this IHttpContextAccessor httpContextAccessor, string key)
        {
            var session = GetSession(httpContextAccessor);
            // Without a session, the key is reported as missing.
            return session != null && session.Keys.Contains(key);
        }

        public static void RemoveFromSession(this IHttpContextAccessor httpContextAccessor, string key)
        {
            GetSession(httpContextAccessor)?.Remove(key);
        }

        public static void ClearSession(this IHttpContextAccessor httpContextAccessor)
        {
            GetSession(httpContextAccessor)?.Clear();
        }

        /// <summary>
        /// A null value removes the key
        /// </summary>
        public static void SetLongInSession(this IHttpContextAccessor httpContextAccessor, string key, long? value)
        {
            var session = GetSession(httpContextAccessor);
            if (session == null) return;
            // Invariant culture keeps the text parsable by GetLongInSession whatever the current
            // culture, e.g. -5 is stored as "-5".
            if (value.HasValue) session.SetString(key, value.Value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            else session.Remove(key);
        }

        public static long? GetLongInSession(this IHttpContextAccessor httpContextAccessor, string key)
        {
            var value = GetSession(httpContextAccessor)?.GetString(key);
            // A missing key, no session, or text that isn't an integer all give null; TryParse
            // returns false for null input.
            return long.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out var result) ? result : null;
        }
    }
}
