/*
 * Checks that SignalRNotificationServiceAction.RefreshPortal lets no exception escape when both of
 * its managers answer every call with null, so there is no current user. RecordingContext is
 * installed as the current context for the duration of the call. Work posted to it runs inline,
 * and whatever that work throws is collected in Thrown instead of being rethrown.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Services.RealTimeNotifications;
using Xunit;
using static CalreVik.Tests.FrontUI.Import.ScheduleControllerTests;

namespace CalreVik.Tests.BLLServices
{
    public class RealTimeNotificationTests
    {
        /// <summary>Runs what is posted to it at once and keeps what it throws (an async void method posts its exception there).</summary>
        private sealed class RecordingContext : SynchronizationContext
        {
            /// <summary>
            /// Filled by Post; if it is empty after the call, nothing posted to the context threw.
            /// </summary>
            public readonly List<Exception> Thrown = new();

            public override void Post(SendOrPostCallback d, object state)
            {
                try { d(state); }
                catch (Exception e) { Thrown.Add(e); }
            }
        }

        [Fact]
        public void Refreshing_the_portal_with_no_user_in_the_navigation_context_lets_no_exception_escape()
        {
            // Both fakes answer every call with null, including the navigation context's user.
            var service = new SignalRNotificationServiceAction(
                Answering<INavigationContextManager>.With((method, args) => null),
                Answering<IUserConnectionManager>.With((method, args) => null));
            var context = new RecordingContext();
            // The previous context is restored in the finally block, so later code on this thread
            // does not run under the recording context.
            var previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(context);
            try
            {
                service.RefreshPortal(false);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            // An exception from the async work would have been posted to the context and recorded
            // here.
            Assert.Empty(context.Thrown);
        }
    }
}
