/*
 * Checks that the framework's Autofac modules register every service the upper layers resolve. It
 * also checks that the background task queue keeps queued work when a schedule's cancellation
 * token is removed.
 */
using Autofac;
using CalreVik.Framework.BackgroundQueuedProcessing;
using CalreVik.Framework.Cache;
using CalreVik.Framework.CommandExecutions;
using CalreVik.Framework.Cryptography.Abstractions;
using CalreVik.Framework.DependencyInjection;
using CalreVik.Framework.Net.DependencyInjection;
using CalreVik.Framework.Net.GenericHttpClient;
using Xunit;

namespace CalreVik.Tests.Framework
{
    public class FrameworkModulesTests
    {
        [Fact]
        public void Framework_modules_supply_the_services_the_upper_layers_inject()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule<GlobalFrameworkDependenciesModule>();
            builder.RegisterModule<GlobalDotNetFrameworkModule>();
            using var container = builder.Build();
            // DependencyLocator keeps the container statically, and the scope is opened from it,
            // the way other layers reach services.
            DependencyLocator.SetContainer(container);

            using var scope = DependencyLocator.Container.BeginLifetimeScope();
            Assert.NotNull(scope.Resolve<ICacheUtils>());
            Assert.NotNull(scope.Resolve<ICommandExecution>());
            Assert.NotNull(scope.Resolve<IHttpClientWrapper>());
            Assert.NotNull(scope.Resolve<IRijndaelCryptographyService>());
            var hash = scope.Resolve<IHashService>();
            Assert.True(hash.VerifyHash("abc", hash.ComputeHash("abc")));
            // Two resolutions from one scope give the same CRC-32 instance, so it is not created
            // per dependency.
            Assert.Same(scope.Resolve<ICrc32HashService>(), scope.Resolve<ICrc32HashService>());
            Assert.NotNull(scope.Resolve<IKeyedHashService>());
            Assert.NotNull(scope.Resolve<IRSACryptographyService>());
        }

        [Fact]
        public async Task Removing_a_schedule_token_leaves_the_queued_work_in_the_queue()
        {
            var queue = new BackgroundTaskQueue();
            Func<CancellationToken, Task> work = _ => Task.CompletedTask;
            queue.QueueBackgroundWorkItem(work);
            queue.AddCancelationTokenByScheduleId(1, new CancellationTokenSource());
            // Token bookkeeping is separate from the work queue: removing schedule 1's token with
            // a null second argument leaves the queued delegate untouched.
            queue.RemoveCancelationTokenByScheduleId(1, null);

            // The two-second timeout bounds the wait, so an empty queue fails the test instead of
            // hanging it.
            using var timeout = new CancellationTokenSource(2000);
            Assert.Same(work, await queue.DequeueAsync(timeout.Token));
        }
    }
}
