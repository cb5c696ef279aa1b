/*
 * Links a value list to the "Name" field of the "Informations" metadata type within the common
 * domain, as test data gated by CreateTestData. InnerExecute gets or creates the "responsibleList"
 * value list and looks up the common domain, the metadata type and its field. It builds a
 * FieldDomainPropertiesRecord from their three ids and hands it to Save, which writes it only when
 * no record with the same three ids exists. The constructor throws ArgumentNullException for any
 * null operation or repository argument.
 */
using System;
using System.Linq;
using Autofac;
using CalreVik.DAL.Migrations.Seeding.Base;
using CalreVik.DAL.Migrations.Seeding.Shared.Abstractions;
using CalreVik.DAL.Model;
using CalreVik.DAL.Repository;
using CalreVik.DAL.Repository.Abstractions;
using NLog;

namespace CalreVik.DAL.Migrations.Seeding.TestData
{
    public class ValueListsFieldDomainsExampleSeeding : DataSeedingBase
    {
        private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
        private readonly IValueListSeedingOperations _valueListSeedingOperations;
        private readonly ISecurityElementSeedingOperations _securityElementSeedingOperations;
        private readonly IMetadataCategorizationSeedingOperations _metadataCategorizationSeedingOperations;
        private readonly IFieldSeedingOperations _fieldSeedingOperations;
        private readonly IFieldDomainPropertiesRecordRepository _fieldDomainPropertiesRecordRepository;

        public ValueListsFieldDomainsExampleSeeding(CalreVikContextProvider contextProvider
            , IValueListSeedingOperations valueListSeedingOperations
            , ISecurityElementSeedingOperations domainSeedingOperation
            , IMetadataCategorizationSeedingOperations metadataCategorizationSeedingOperations
            , IFieldSeedingOperations fieldSeedingOperations
            , IFieldDomainPropertiesRecordRepository fieldDomainPropertiesRecordRepository)
            : base(contextProvider)
        {
            _valueListSeedingOperations = valueListSeedingOperations ?? throw new ArgumentNullException(nameof(valueListSeedingOperations));
            _securityElementSeedingOperations =
                domainSeedingOperation ?? throw new ArgumentNullException(nameof(domainSeedingOperation));
            _metadataCategorizationSeedingOperations = metadataCategorizationSeedingOperations ?? throw new ArgumentNullException(nameof(metadataCategorizationSeedingOperations));
            _fieldSeedingOperations = fieldSeedingOperations ?? throw new ArgumentNullException(nameof(fieldSeedingOperations));
            _fieldDomainPropertiesRecordRepository = fieldDomainPropertiesRecordRepository ?? throw new ArgumentNullException(nameof(fieldDomainPropertiesRecordRepository));

        }

        protected override void InnerExecute()
        {
            // With the flag off, nothing is looked up or written.
            if (!CreateTestData)
            {
                Logger.Info($"CreateTestData is false : exiting {nameof(MetadataInstanceExampleSeeding)}");
                return;
            }

            // The value list is the only item created when missing. The domain, metadata type and
            // field are only looked up, and their ids are read directly, so they must already
            // exist.
            var valueList = this._valueListSeedingOperations.GetOrCreateValueList("responsibleList");
            var domain = _securityElementSeedingOperations.GetDomain(Contracts.Constants.DomainsKeys.Common);
            var metadataType = _metadataCategorizationSeedingOperations.GetMetadataType("Informations");
            // The field is found by name within the metadata type, so the type has to be resolved
            // first.
            var fieldName = this._fieldSeedingOperations.GetMetadataTypeField("Name", metadataType.MetadataTypeId);

            // Only the three ids are set; Save treats this combination as the record's identity.
            var fieldProp = new FieldDomainPropertiesRecord()
            {
                ValueListId = valueList.ValueList.ValueListId,
                DomainId = domain.DomainId,
                FieldId = fieldName.FieldId
            };

            Save(fieldProp);
        }

     

        private void Save(FieldDomainPropertiesRecord fieldDomainProperties)
        {
            // Matches on all three ids together, so the same value list can still be linked to
            // another field or domain. An identical existing link makes Save do nothing, which
            // keeps reruns from duplicating it.
            var exists = _fieldDomainPropertiesRecordRepository.Any(f => f.ValueListId == fieldDomainProperties.ValueListId && f.DomainId == fieldDomainProperties.DomainId && f.FieldId == fieldDomainProperties.FieldId);
            if (!exists)
            {
                _fieldDomainPropertiesRecordRepository.Save(fieldDomainProperties);
            }
        }

        /// <summary>
        /// -1 only has meaning relative to other seeders' Priority values.
        /// </summary>
        public override int Priority => -1;
        public override SeedingClassCategories Category => SeedingClassCategories.Entities;
    }
}
