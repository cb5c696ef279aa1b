/*
 * Covers both ends of the portal menu refresh. The first test calls the portal menu service to
 * stamp the menu, then reads the stamp back from the settings. The second builds
 * PortalMenuCalculationService by hand with two services answered by delegates: the search returns
 * the current list of self links, and the hierarchy counts every build it is asked for. Reads and
 * updates are then interleaved so the count shows when the cached hierarchy of a metadata type is
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autofac;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Associations;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Associations.AssociationHierarchy;
using CalreVik.BLL.Services.Associations.DefinitionSearch;
using CalreVik.BLL.Services.Meta.InstanceSearch.Hierarchy;
using CalreVik.BLL.Core.Services.Abstractions.Settings;
using CalreVik.BLL.Services.Portal;
using CalreVik.Tests.Database;
using Xunit;

namespace CalreVik.Tests.FrontUI.Administration
{
    /// <summary>
    /// The administration controllers (states, workflows, metadata types, association definitions) stamp the portal
    /// menu after a change; the menu rebuilds the cached one when the stamp is newer than its calculation date.
    /// </summary>
    [Collection("BackEnd")]
    public class PortalMenuUpdateStampTests
    {
        private readonly BackEndFixture _backEnd;

        public PortalMenuUpdateStampTests(BackEndFixture backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void Stamping_the_portal_menu_moves_its_last_update_setting_to_now_in_round_trip_format()
        {
            var settings = _backEnd.Container.Resolve<IApplicationSettingService>();
            // Taken before the call, so the stamp must fall between this time and the time after
            // it.
            var before = DateTime.UtcNow;

            _backEnd.Container.Resolve<IPortalMenuService>().SetPortalMenuLastDateTimeUpdate();

            settings.ClearCache();
            // The O round-trip format with RoundtripKind keeps the written kind, so a value
            // written in UTC parses back with Kind Utc.
            var stamp = DateTime.ParseExact(settings.GetSettingValue("PortalMenu_LastDateTimeUpdate"), "O",
                CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            Assert.Equal(DateTimeKind.Utc, stamp.Kind);
            Assert.InRange(stamp, before, DateTime.UtcNow);
        }

        [Fact]
        public void A_self_link_chosen_after_the_link_was_cleared_rebuilds_the_cached_menu()
        {
            var type = _backEnd.Container.Resolve<IMetadataTypeService>().GetByName("Subjects");
            // Builds association definitions that differ only by Id.
            AssociationDefinition SelfLink(long id) => new(_backEnd.Container.Resolve<IAssociationLinkTypeService>(), _backEnd.Container.Resolve<IEntityTranslationProvider>()) { Id = id };
            var links = new List<AssociationDefinition> { SelfLink(1) };
            var builds = 0;
            // Answers a copy of the current links, so later edits of the list reach the next call
            // but never an answer already given; any other method throws.
            var search = Import.ScheduleControllerTests.Answering<IAssociationDefinitionSearchService>.With((method, args) => method.Name == nameof(IAssociationDefinitionSearchService.GetPortalMenuAutoAssociationsForMetadataType)
                ? new List<AssociationDefinition>(links) : throw new NotSupportedException(method.Name));
            // The increment runs only when the hierarchy method is called, and ++builds > 0 is
            // then always true, so each build is counted and answered with an empty hierarchy;
            // other methods throw.
            var hierarchy = Import.ScheduleControllerTests.Answering<IMetadataInstanceHierarchyService>.With((method, args) => method.Name == nameof(IMetadataInstanceHierarchyService.GetPortalHierarchyMetadataInstanceForMetadataType) && ++builds > 0
                ? new MetadataInstanceHierarchy<SimplifyAssociationInstance>() : throw new NotSupportedException(method.Name));
            var portal = new PortalMenuCalculationService(hierarchy, search, null);
            // The first read builds once, with link 1 chosen.
            portal.GetMetadataInstanceHierarchyForMetadataType(type);
            links.Clear();
            // The update after clearing the links makes the next read build a second time.
            portal.UpdateAssociationDefinitionUsedInPortalForMetadataType(type);
            portal.GetMetadataInstanceHierarchyForMetadataType(type);

            // A self link is chosen again, now with Id 2, after the list was cleared.
            links.Add(SelfLink(2));
            portal.UpdateAssociationDefinitionUsedInPortalForMetadataType(type);
            portal.GetMetadataInstanceHierarchyForMetadataType(type);

            // Three builds: one per read, since each read followed a change announced by an
            // update.
            Assert.Equal(3, builds);
        }
    }
}
