/*
 * Checks how FavoriteManager groups changed items by the users who follow them when one user
 * favorites an item and another user favorites that item's parent. The favorite and search
 * services are fakes made with Answering.With, whose lambda gets the called method and its
 * arguments. The search fake reports item 1 as the only parent of item 2. The manager must reach
 * user 20 directly through the column and user 10 through the table above it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using CalreVik.BLL.Core.Authentication;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Workflows;
using CalreVik.BLL.Services.Meta.Favorite;
using CalreVik.BLL.Services.Meta.InstanceSearch;
using CalreVik.Tests.Database;
using Xunit;
using static CalreVik.Tests.FrontUI.Import.ScheduleControllerTests;

namespace CalreVik.Tests.BLLServices
{
    [Collection("BackEnd")]
    public class FavoriteNotificationTests
    {
        private readonly BackEndFixture _backEnd;

        public FavoriteNotificationTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void A_changed_item_is_notified_to_the_user_who_favorited_it_even_when_another_user_favorited_its_parent()
        {
            var container = _backEnd.Container;
            // Builds a MetadataInstance from the container's real services and sets only its Id.
            MetadataInstance NewItem(long id) => new MetadataInstance(container.Resolve<ITranslationContext>(), container.Resolve<IFieldService>(),
                container.Resolve<IMetadataTypeService>(), container.Resolve<IStateService>(), container.Resolve<IDomainService>()) { Id = id };
            var table = NewItem(1);
            var column = NewItem(2);
            // User 10 follows the table, user 20 follows the column of that table.
            var favorites = new List<Favorite> { new Favorite { MetadataId = 1, UserId = 10 }, new Favorite { MetadataId = 2, UserId = 20 } };
            // Answers only GetByMetadata called with a HashSet of ids, returning the favorites
            // whose MetadataId is in that set; any other call throws NotSupportedException, so an
            // unexpected use fails the test.
            var favoriteService = Answering<IFavoriteService>.With((method, args) => method.Name == nameof(IFavoriteService.GetByMetadata) && args[0] is HashSet<long> ids
                ? favorites.Where(f => ids.Contains(f.MetadataId.Value)).ToList()
                : throw new NotSupportedException(method.Name));
            // Item 2 gets the table as its only parent, and every other item gets an empty list.
            var search = Answering<IMetadataInstanceSearchService>.With((method, args) => method.Name == nameof(IMetadataInstanceSearchService.GetParentsOrSourcesOfMetadata)
                ? (((MetadataInstance)args[0]).Id == 2 ? new List<MetadataInstance> { table } : new List<MetadataInstance>())
                : throw new NotSupportedException(method.Name));
            // Only the favorite and search services are given; the other dependencies are null, so
            // the grouping path must not use them.
            var manager = new FavoriteManager(favoriteService, null, search, null, null, null, null, null, null, null, null, null, null, null);

            var byUser = manager.GetMetadataWithFavoriteGroupingByUser(new[] { new KeyValuePair<MetadataEventType, MetadataInstance>(MetadataEventType.MetadataUpdated, column) })
                .ToDictionary(g => g.Key, g => g.ToList());

            // User 10 appears through the parent table and user 20 through the column itself.
            Assert.Equal(new long[] { 10, 20 }, byUser.Keys.OrderBy(k => k));
            // User 10's entry carries the table (Id 1) as its MetadataParentOrSource.
            Assert.Equal(1, byUser[10].Single().MetadataParentOrSource.Id);
            Assert.Equal(2, byUser[20].Single().MetadataInstance.Id);
            // User 20 favorited the changed item itself, so no parent or source is attached.
            Assert.Null(byUser[20].Single().MetadataParentOrSource);
        }
    }
}
