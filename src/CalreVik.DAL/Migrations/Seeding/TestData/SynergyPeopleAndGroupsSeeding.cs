/*
 * Builds a test organisation of users, nested user groups, two domains and role grants, and runs
 * only when the base class's CreateTestData flag is set. InnerExecute works in dependent stages.
 * It looks up the default language, the common domain and two existing roles, then creates
 * fourteen users, nine translated groups and two translated domains. After that it links groups to
 * groups, users to groups, and finally groups to roles scoped to a domain. Each stage uses the
 * records returned by earlier stages, so the stages cannot be freely reordered.
 */
using System;
using Autofac;
using CalreVik.Contracts.Constants.TestData;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.TestData
{
    public class SynergyPeopleAndGroupsSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly ITranslationSeedingOperations _translationSeedingOperations;
        private readonly ILanguagesRecordRepository _languagesRepository;
        private readonly IRightsSeedingOperations _userRightsOperations;
        private readonly ISecurityElementSeedingOperations _securityElementOperations;
        private readonly IDomainsRecordRepository _domainsRepository;
        private readonly IUserSeedingOperations _userOperations;

        public SynergyPeopleAndGroupsSeeding(CalreVikContextProvider contextProvider
            , ILanguagesRecordRepository languagesRepository
            , IRightsSeedingOperations userRightsOperations
            , ISecurityElementSeedingOperations securityElementOperations
            , IDomainsRecordRepository domainsRepository
            , IUserSeedingOperations userOperations
            , ITranslationSeedingOperations translationSeedingOperations)
            : base(contextProvider)
        {
            _languagesRepository = languagesRepository;
            _userRightsOperations = userRightsOperations;
            _securityElementOperations = securityElementOperations;
            _domainsRepository = domainsRepository;
            _userOperations = userOperations;
            _translationSeedingOperations = translationSeedingOperations;
        }

        protected override void InnerExecute()
        {
            // With the flag off, the method returns before any lookup or write, so nothing at all
            // is seeded.
            if (!this.CreateTestData)
            {
                Logger.Debug("Aborting execution of SynergyPeopleAndGroupsSeeding because CreateTestData is disabled");
                return;
            }

            // Every user below gets this language's id, so a default language has to be resolvable
            // before this seeder runs.
            var defaultLanguage = _languagesRepository.GetDefaultLanguage();

            var commonDomain = _domainsRepository.GetCommonDomain();
            // Both roles are only looked up here, never created. "Everyone" goes to one group
            // further down and "Data Steward" to seven groups.
            var everyoneRole = _securityElementOperations.GetRole("Everyone");
            var dsRole = _securityElementOperations.GetRole("Data Steward");

            //CreateUsers
            var aj = _userOperations.CreateUser("tuser01", "test@testmail.example", "test", "user", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            // The users tuser01 through tuser14 share one email address and the default language,
            // and differ only in login and names. Each returned record is kept in a local so it
            // can be added to groups later.
            var dc = _userOperations.CreateUser("tuser02", "test@testmail.example", "tuser02", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var cl = _userOperations.CreateUser("tuser03", "test@testmail.example", "tuser03", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var ff = _userOperations.CreateUser("tuser04", "test@testmail.example", "tuser04", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var ns = _userOperations.CreateUser("tuser05", "test@testmail.example", "tuser05", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var sd = _userOperations.CreateUser("tuser06", "test@testmail.example", "tuser06", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var rd = _userOperations.CreateUser("tuser07", "test@testmail.example", "tuser07", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var rg = _userOperations.CreateUser("tuser08", "test@testmail.example", "tuser08", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var lm = _userOperations.CreateUser("tuser09", "test@testmail.example", "tuser09", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var gr = _userOperations.CreateUser("tuser10", "test@testmail.example", "tuser10", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var rc = _userOperations.CreateUser("tuser11", "test@testmail.example", "tuser11", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var lb = _userOperations.CreateUser("tuser12", "test@testmail.example", "tuser12", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var hl = _userOperations.CreateUser("tuser13", "test@testmail.example", "tuser13", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);
            var si = _userOperations.CreateUser("tuser14", "test@testmail.example", "tuser14", "Nom", "PASSWORD_HASH_PLACEHOLDER", defaultLanguage.LanguageId);

            //Create groups
            var sg = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyGroup);
            // Each group gets its translation right after creation, keyed by its InternalName.
            // Unlike the domain helper, CreateGroupTranslation does not check whether the group
            // already existed.
            CreateGroupTranslation(sg, "Groupe Orbis", "Orbis Group", "Equipe Groupe Orbis", "Orbis Group team");

            var se = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyEdition);
            CreateGroupTranslation(se, "Orbis Edition", "Orbis Edition", "Equipe Orbis Edition", "Orbis Edition team");

            var sei = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyEdtInterns);
            CreateGroupTranslation(sei, "Orbis Edition (Interne)", "Orbis Edition (Internal)", "Equipe interne de Orbis Edition", "Orbis Edition internal team");

            var see = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyEdtExterns);
            CreateGroupTranslation(see, "Orbis Edition (Externe)", "Orbis Edition (External)", "Equipe externe de Orbis Edition", "Orbis Edition external team");

            var sea = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyEdtAdmin);
            CreateGroupTranslation(sea, "Orbis Edition (Admin)", "Orbis Edition (Admin)", "Equipe d'administration de Orbis Edition", "Orbis Edition administration team");

            var sf = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyFrance);
            CreateGroupTranslation(sf, "Orbis France", "Orbis France", "Equipe Orbis France", "Orbis France team");

            var tma = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyFrTMA);
            CreateGroupTranslation(tma, "Orbis France TMA", "Orbis France TPAM", "Equipe Orbis France TMA", "Orbis France TPAM team");
            
            var st = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyFrTrade);
            CreateGroupTranslation(st, "Orbis France Commerce", "Orbis France Trade", "Equipe Orbis France Commerce", "Orbis France Trade team");

            var sc = _securityElementOperations.CreateUserGroup(SynergyUserGroupsKeys.SynergyCopil);
            CreateGroupTranslation(sc, "Orbis France Copil", "Orbis France Copil", "Equipe Orbis France Copil", "Orbis France Copil team");

            //Create domains
            var synergyEditionDomainSe = _securityElementOperations.CreateDomain(SynergyDomainsKeys.SynergyEdition, "Company domain Orbis Edition");
            // CreateDomain returns a result wrapper rather than the record itself.
            // CreateDomainTranslation reads its Operation to decide whether to translate, and the
            // role grants below read its Domain property.
            CreateDomainTranslation(synergyEditionDomainSe, "Orbis Edition", "Orbis Edition", "Domaine de l'entreprise Orbis Edition", "Company domain Orbis Edition");

            var synergyFranceDomainSf = _securityElementOperations.CreateDomain(SynergyDomainsKeys.SynergyFrance, "Company domain Orbis France");
            CreateDomainTranslation(synergyFranceDomainSf, "Orbis France", "Orbis France", "Domaine de l'entreprise Orbis France", "Company domain Orbis France");

            //Associate groups to groups
            _securityElementOperations.AssociateGroups(sg, se);
            // Groups are linked in pairs, first argument then second. sg pairs with se and sf, se
            // with sei and see, sei with sea, and sf with st and tma. sc is the only group that
            // appears second in two pairs: after sea and after sf.
            _securityElementOperations.AssociateGroups(se, sei);
            _securityElementOperations.AssociateGroups(se, see);
            _securityElementOperations.AssociateGroups(sei, sea);
            
            _securityElementOperations.AssociateGroups(sg,  sf);
            _securityElementOperations.AssociateGroups(sf, st);
            _securityElementOperations.AssociateGroups(sf, tma);
            _securityElementOperations.AssociateGroups(sea, sc);
            _securityElementOperations.AssociateGroups(sf, sc);

            //Add users to groups
            _userRightsOperations.AddUserToGroup(ns, sei);
            // All fourteen users join at least one group. tuser05 to tuser07 go to sei; tuser01,
            // 08, 09 and 14 go to see; tuser10 to tuser13 go to st; and tuser02 and tuser04 go to
            // sc. tuser03 joins both sea and sc and is the only user in two groups.
            _userRightsOperations.AddUserToGroup(sd, sei);
            _userRightsOperations.AddUserToGroup(rd, sei);
            _userRightsOperations.AddUserToGroup(rg, see);
            _userRightsOperations.AddUserToGroup(lm, see);
            _userRightsOperations.AddUserToGroup(si, see);
            _userRightsOperations.AddUserToGroup(aj, see);
            _userRightsOperations.AddUserToGroup(cl, sea);
            _userRightsOperations.AddUserToGroup(gr, st);
            _userRightsOperations.AddUserToGroup(rc, st);
            _userRightsOperations.AddUserToGroup(lb, st);
            _userRightsOperations.AddUserToGroup(hl, st);
            _userRightsOperations.AddUserToGroup(dc, sc);
            _userRightsOperations.AddUserToGroup(cl, sc);
            _userRightsOperations.AddUserToGroup(ff, sc);

            //Add groups to role
            _securityElementOperations.AddGroupToRole(sg, everyoneRole, commonDomain);
            // Roles are granted per domain. sg gets Everyone in the common domain. sf, tma and st
            // get Data Steward in the France domain, and se, sei and see get it in the Edition
            // domain. sc gets Data Steward in the common domain, and sea receives no role
            // directly. The domain records come from the result wrappers, whether the domains were
            // just created or already existed.
            _securityElementOperations.AddGroupToRole(sf, dsRole, synergyFranceDomainSf.Domain);
            _securityElementOperations.AddGroupToRole(tma, dsRole, synergyFranceDomainSf.Domain);
            _securityElementOperations.AddGroupToRole(st, dsRole, synergyFranceDomainSf.Domain);
            _securityElementOperations.AddGroupToRole(sc, dsRole, commonDomain);
            _securityElementOperations.AddGroupToRole(se, dsRole, synergyEditionDomainSe.Domain);
            _securityElementOperations.AddGroupToRole(sei, dsRole, synergyEditionDomainSe.Domain);
            _securityElementOperations.AddGroupToRole(see, dsRole, synergyEditionDomainSe.Domain);
        }

        /// <summary>
        /// Overrides the base member; -5000 only has meaning relative to other seeders' Priority
        /// values.
        /// </summary>
        public override int Priority => -5000;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;

        /// <summary>
        /// The optional descriptions default to null and are passed on unchanged.
        /// </summary>
        private void CreateGroupTranslation(UserGroupsRecord userGroup, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            _translationSeedingOperations.CreateTranslationForEntity(userGroup, userGroup.InternalName, french, english, frenchDescription, englishDescription);
        }

        private void CreateRoleTranslation(RolesRecord role, string french, string english, string frenchDescription, string englishDescription)
        {
            _translationSeedingOperations.CreateTranslationForEntity(role, role.InternalName, french, english, frenchDescription, englishDescription);
        }

        /// <summary>
        /// Skips translation when the domain already existed, so a rerun adds no second set of
        /// domain translations.
        /// </summary>
        private void CreateDomainTranslation(Shared.Results.DomainSeedingResult domainResult, string french, string english, string frenchDescription = null, string englishDescription = null)
        {
            if (domainResult.Operation == Shared.Enum.EntitiesOperationEnum.AlreadyExisting)
            {
                return;
            }
            var domain = domainResult.Domain;
            _translationSeedingOperations.CreateTranslationForEntity(domain, domain.InternalName, french, english, frenchDescription, englishDescription);
        }
    }
}
