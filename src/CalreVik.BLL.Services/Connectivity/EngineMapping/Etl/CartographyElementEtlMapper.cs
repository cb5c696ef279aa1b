using System;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Factories.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.ValueList;
using CalreVik.BLL.Core.Services.Globalization.Abstractions;
using CalreVik.BLL.Services.Connectivity.EngineMapping.Common;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Framework.Extensions;

namespace CalreVik.BLL.Services.Connectivity.EngineMapping.Etl
{
    /// <summary>
    /// Service de mapping d'éléments de cartographie -> éléments du moteur de collecte (SqlEtl)
    /// </summary>
    internal class CartographyElementEtlMapper : CartographyElementMapper, ICartographyElementEtlMapper
    {
        /// <summary>
        /// Liste des champs par métamodèle
        /// </summary>
        private readonly Dictionary<long, IList<Field>> _fieldsByMetadataTypeId;

        /// <summary>
        /// Service de type de métadonnée
        /// </summary>
        private readonly IMetadataTypeService _metadataTypeService;

        /// <summary>
        /// Service du champ
        /// </summary>
        private readonly IFieldService _fieldService;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="fieldService">Service du champ</param>
        /// <param name="languageService">Service de langue</param>
        /// <param name="metadataTypeService">Métamodèle</param>
        /// <param name="valueListService">Liste de valeur service</param>
        /// <param name="valueListChoiceService">Liste de valeur - choix service</param>
        public CartographyElementEtlMapper(IFieldService fieldService, ILanguageService languageService, IMetadataTypeService metadataTypeService, IValueListService valueListService, IValueListChoiceService valueListChoiceService) : base(fieldService, languageService, valueListService, valueListChoiceService)
        {
            // The field service is kept here as well as being passed to the base class, because
            // the initialization below needs it directly.
            _metadataTypeService = metadataTypeService;
            _fieldService = fieldService;
            _fieldsByMetadataTypeId = new Dictionary<long, IList<Field>>();

            // The field lists are loaded once, in the constructor, so fields added to a metamodel
            // later are not seen by this instance. If any of the names below does not resolve, or
            // resolves to a type without an Id, construction fails.
            InitializeFieldsByMetadataType();
        }

        /// <summary>
        /// Transforme un élément de cartographie en SqlEtlElement
        /// </summary>
        /// <param name="cartographyElement">Elément de cartographie</param>
        /// <param name="metadataType">Métamodèle</param>
        /// <param name="domainId">Identifiant du domaine</param>
        /// <param name="scheduleExecutionId">Identifiant de l'exéction de collecte</param>
        /// <param name="technologyValueListChoiceId">Identifiant de la donnée technique</param>
        /// <param name="toolTechnologyField">Champ associé à l'outil d'acquisition</param>
        /// <returns>Element de base de l'outil de collecte</returns>
        public override FieldValueCollection MapToFieldValueCollection(ICartographyElement cartographyElement, MetadataType metadataType, long? domainId, long? scheduleExecutionId, long? technologyValueListChoiceId, Field toolTechnologyField)
        {
            //Construit l'élément de base
            FieldValueCollection baseElement = MapToFieldValueCollectionBase(cartographyElement, metadataType, domainId, scheduleExecutionId, technologyValueListChoiceId, toolTechnologyField);

            // These are separate ifs rather than an else-if chain, so an element matching several
            // of these types runs every matching mapping in this order. Each mapping writes
            // through AddOrUpdate, so a later mapping that uses the same field name comes after an
            // earlier one.
            if (cartographyElement is ProjectElement projectElement)
            {
                // Each mapping receives the metadataType passed in by the caller, not one derived
                // from the element. If the two do not correspond, the field names will not be
                // found and nothing is added for that element.
                ProjectMapping(projectElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is TreatmentElement treatmentElement)
            {
                TreatmentMapping(treatmentElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is PackageElement packageElement)
            {
                PackageMapping(packageElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is TransformationElement transformationElement)
            {
                TransformationMapping(transformationElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is DatasetElement datasetElement)
            {
                DatasetMapping(datasetElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is FileElement fileElement)
            {
                FileMapping(fileElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is ColumnElement columnElement)
            {
                ColumnMapping(columnElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is ViewElement viewElement)
            {
                ViewMapping(viewElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is TableElement tableElement)
            {
                TableMapping(tableElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            if (cartographyElement is DatabaseElement databaseElement)
            {
                DatabaseMapping(databaseElement, baseElement, FieldValueFactory, metadataType, scheduleExecutionId);
            }

            return baseElement;
        }

        /// <summary>
        /// Mapping de la colonne
        /// </summary>
        /// <param name="columnElement">Element colonne</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void ColumnMapping(ColumnElement columnElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, columnElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "PositionNumber", fieldValueFactory, fieldValueCollection, columnElement.PositionNumber, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, columnElement.Description, scheduleExecutionId);
            // The element property PrimaryKey feeds the field IsPrimaryKey.
            CreateAddFieldValueInCollection(metadataType, "IsPrimaryKey", fieldValueFactory, fieldValueCollection, columnElement.PrimaryKey, scheduleExecutionId);

            // When the column has no DataType, the six type fields are not written at all, rather
            // than being written as empty.
            if (columnElement.DataType != null)
            {
                // A null FullTypeName is written as an empty string, as for any other null value.
                CreateAddFieldValueInCollection(metadataType, "SQL type", fieldValueFactory, fieldValueCollection, columnElement.DataType.FullTypeName ?? string.Empty, scheduleExecutionId);
                CreateAddFieldValueInCollection(metadataType, "Nullable", fieldValueFactory, fieldValueCollection, columnElement.DataType.AllowsNull, scheduleExecutionId);
                CreateAddFieldValueInCollection(metadataType, "IsIdentity", fieldValueFactory, fieldValueCollection, columnElement.DataType.IsIdentity, scheduleExecutionId);
                CreateAddFieldValueInCollection(metadataType, "Size", fieldValueFactory, fieldValueCollection, columnElement.DataType.Size, scheduleExecutionId);
                // The metamodel field named NumericPosition receives the NumericPrecision value of
                // the data type.
                CreateAddFieldValueInCollection(metadataType, "NumericPosition", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericPrecision, scheduleExecutionId);
                CreateAddFieldValueInCollection(metadataType, "NumericScale", fieldValueFactory, fieldValueCollection, columnElement.DataType.NumericScale, scheduleExecutionId);
            }
        }

        /// <summary>
        /// Mapping de la base de donnée
        /// </summary>
        /// <param name="databaseElement">Element database</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void DatabaseMapping(DatabaseElement databaseElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            // Only the user is mapped for a database; the remaining values come from the base
            // mapping.
            CreateAddFieldValueInCollection(metadataType, "User", fieldValueFactory, fieldValueCollection, databaseElement.User ?? string.Empty, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping de la table
        /// </summary>
        /// <param name="tableElement">Element table</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void TableMapping(TableElement tableElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            // Tables and views write the same three fields. Uid is stored under GenericId here,
            // whereas the ETL elements store it under Uid.
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, tableElement.ElementType, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "GenericId", fieldValueFactory, fieldValueCollection, tableElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, tableElement.Description, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping de la vue
        /// </summary>
        /// <param name="viewElement">Element vue</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void ViewMapping(ViewElement viewElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, viewElement.ElementType, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "GenericId", fieldValueFactory, fieldValueCollection, viewElement.Uid ?? string.Empty, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, viewElement.Description, scheduleExecutionId);
            // Only views carry an SQL definition, stored under SqlStatement.
            CreateAddFieldValueInCollection(metadataType, "SqlStatement", fieldValueFactory, fieldValueCollection, viewElement.SqlDefinition, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du fichier
        /// </summary>
        /// <param name="fileElement">Element de fichier</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void FileMapping(FileElement fileElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, fileElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, fileElement.Path, scheduleExecutionId);
            // Files and packages share the Type and PhysicalName field names.
            CreateAddFieldValueInCollection(metadataType, "Type", fieldValueFactory, fieldValueCollection, fileElement.Type, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "PhysicalName", fieldValueFactory, fieldValueCollection, fileElement.PhysicalName, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du projet
        /// </summary>
        /// <param name="projectElement">Element de projet</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void ProjectMapping(ProjectElement projectElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, projectElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, projectElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, projectElement.Uid, scheduleExecutionId);
            // The project's Folder is stored under the Path field.
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, projectElement.Folder, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "VersionName", fieldValueFactory, fieldValueCollection, projectElement.VersionName, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "VersionNumber", fieldValueFactory, fieldValueCollection, projectElement.VersionNumber, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du traitement
        /// </summary>
        /// <param name="treatmentElement">Element de traitement</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void TreatmentMapping(TreatmentElement treatmentElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, treatmentElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, treatmentElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, treatmentElement.Uid, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ProjectName", fieldValueFactory, fieldValueCollection, treatmentElement.ProjectName, scheduleExecutionId);
            // Treatments and packages take Path from PathFile.
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, treatmentElement.PathFile, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du paquet
        /// </summary>
        /// <param name="packageElement">Element de paquet</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void PackageMapping(PackageElement packageElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, packageElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, packageElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, packageElement.Uid, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ProjectName", fieldValueFactory, fieldValueCollection, packageElement.ProjectName, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, packageElement.PathFile, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Type", fieldValueFactory, fieldValueCollection, packageElement.Type, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "PhysicalName", fieldValueFactory, fieldValueCollection, packageElement.PhysicalName, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du traitement d'infomation
        /// </summary>
        /// <param name="transformationElement">Element de transformation</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void TransformationMapping(TransformationElement transformationElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, transformationElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, transformationElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, transformationElement.Uid, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ExpressionColumn", fieldValueFactory, fieldValueCollection, transformationElement.ExpressionColumn, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ExpressionFilter", fieldValueFactory, fieldValueCollection, transformationElement.ExpressionFilter, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "ExpressionJoin", fieldValueFactory, fieldValueCollection, transformationElement.ExpressionJoin, scheduleExecutionId);
            // TypeOfTreatment is stored under ElementType, the same field name that tables and
            // views fill from their own ElementType.
            CreateAddFieldValueInCollection(metadataType, "ElementType", fieldValueFactory, fieldValueCollection, transformationElement.TypeOfTreatment, scheduleExecutionId);
            // Path is written last for a transformation.
            CreateAddFieldValueInCollection(metadataType, "Path", fieldValueFactory, fieldValueCollection, transformationElement.Path, scheduleExecutionId);
        }

        /// <summary>
        /// Mapping du jeu de données
        /// </summary>
        /// <param name="datasetElement">Element de jeu de données</param>
        /// <param name="fieldValueCollection">Collection de valeur de champs</param>
        /// <param name="fieldValueFactory">Factory de valeur de champs</param>
        /// <param name="metadataType">Métamodèle associé</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void DatasetMapping(DatasetElement datasetElement, FieldValueCollection fieldValueCollection, FieldValueFactory fieldValueFactory, MetadataType metadataType, long? scheduleExecutionId)
        {
            // A dataset maps only its name, description and Uid.
            CreateAddFieldValueInCollection(metadataType, "Name", fieldValueFactory, fieldValueCollection, datasetElement.Name, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Description", fieldValueFactory, fieldValueCollection, datasetElement.Description, scheduleExecutionId);
            CreateAddFieldValueInCollection(metadataType, "Uid", fieldValueFactory, fieldValueCollection, datasetElement.Uid, scheduleExecutionId);
        }

        /// <summary>
        /// Crée et ajoute un champ valeur dans la collection selon un nom de champ
        /// </summary>
        /// <param name="metadataType">Template de métadonnée</param>
        /// <param name="fieldName">Nom du champ</param>
        /// <param name="fieldValueFactory">Factory de valeur de champ</param>
        /// <param name="fieldValueCollection">Collection de valeur de champ</param>
        /// <param name="value">Valeur du champ</param>
        /// <param name="scheduleExecutionId">Identifiant d'exécution de collecte</param>
        private void CreateAddFieldValueInCollection(MetadataType metadataType, string fieldName, FieldValueFactory fieldValueFactory, FieldValueCollection fieldValueCollection, object value, long? scheduleExecutionId)
        {
            // Récupère le champ du métamodèle
            Field field = GetFieldByNameInLocalDictionary(metadataType.Id.GetValueOrThrow(), fieldName);

            // Si le champ est présent
            if (field != null)
            {
                // Si la valeur du champ est nulle, défini la valeur par défaut
                if (value == null)
                {
                    // Every null is turned into an empty string before reaching the factory,
                    // including nullable numbers and booleans. A missing PositionNumber or Size is
                    // therefore passed as "" rather than as null or zero.
                    value = string.Empty;
                }

                // The value object is handed to the factory as is. Numbers, booleans and strings
                // keep their runtime type here.
                FieldValue fieldValue = fieldValueFactory.Create(metadataType, field, value);
                // Every value produced by this mapper is tagged with the collection run. A null
                // scheduleExecutionId is copied through as null.
                fieldValue.ScheduleExecutionId = scheduleExecutionId;

                // Ajoute le champ valeur dans la collection
                fieldValueCollection.AddOrUpdate(fieldValue);
            }
        }

        /// <summary>
        /// Cherche dans le métamodèle le champ correspondant au nom
        /// </summary>
        /// <param name="metadataTypeId">Identifiant du métamodèle</param>
        /// <param name="fieldName">Nom du champ</param>
        /// <returns>Un champ ou null</returns>
        private Field GetFieldByNameInLocalDictionary(long metadataTypeId, string fieldName)
        {
            // The dictionary is created in the constructor before it is filled, so this check only
            // matters if the lookup runs before construction completes.
            if (_fieldsByMetadataTypeId == null)
            {
                return null;
            }

            // A metamodel Id that was not loaded at construction yields null, and no value is
            // written for it.
            if (_fieldsByMetadataTypeId.TryGetValue(metadataTypeId, out var fields))
            {
                // The match on InternalName uses ordinal, case-sensitive string equality, so "SQL
                // type" and "Sql type" are different fields. If several fields share a name, the
                // first one in the list returned by the field service wins.
                return fields.FirstOrDefault(f => f.InternalName == fieldName);
            }

            // A null result is the signal for callers to skip the value silently. A wrong field
            // name in a mapping therefore drops data without any error.
            return null; 
        }

        /// <summary>
        /// Initialisation de la liste des champs par métamodèle
        /// </summary>
        private void InitializeFieldsByMetadataType()
        {
            // Each lookup is by exact metamodel name. Dictionary.Add throws if two names return
            // the same Id. Only the ten types loaded here can receive values; for any other
            // metadataType, GetFieldByNameInLocalDictionary returns null and the element keeps
            // only its base values.
            MetadataType projectMetadataType = _metadataTypeService.GetByName("Projects");
            IEnumerable<Field> projectFields = _fieldService.GetAllForMetadataType(projectMetadataType);
            _fieldsByMetadataTypeId.Add(projectMetadataType.Id.GetValueOrThrow(), projectFields.ToList());

            MetadataType transformationMetadataType = _metadataTypeService.GetByName("Transformations");
            IEnumerable<Field> transformationFields = _fieldService.GetAllForMetadataType(transformationMetadataType);
            _fieldsByMetadataTypeId.Add(transformationMetadataType.Id.GetValueOrThrow(), transformationFields.ToList());

            MetadataType packageMetadataType = _metadataTypeService.GetByName("Package");
            IEnumerable<Field> packageFields = _fieldService.GetAllForMetadataType(packageMetadataType);
            _fieldsByMetadataTypeId.Add(packageMetadataType.Id.GetValueOrThrow(), packageFields.ToList());

            MetadataType treatmentMetadataType = _metadataTypeService.GetByName("Treatments");
            IEnumerable<Field> treatmentFields = _fieldService.GetAllForMetadataType(treatmentMetadataType);
            _fieldsByMetadataTypeId.Add(treatmentMetadataType.Id.GetValueOrThrow(), treatmentFields.ToList());

            MetadataType datasetMetadataType = _metadataTypeService.GetByName("Dataset");
            IEnumerable<Field> datasetFields = _fieldService.GetAllForMetadataType(datasetMetadataType);
            _fieldsByMetadataTypeId.Add(datasetMetadataType.Id.GetValueOrThrow(), datasetFields.ToList());

            MetadataType etlFileMetadataType = _metadataTypeService.GetByName("Files");
            IEnumerable<Field> etlFileFields = _fieldService.GetAllForMetadataType(etlFileMetadataType);
            _fieldsByMetadataTypeId.Add(etlFileMetadataType.Id.GetValueOrThrow(), etlFileFields.ToList());

            MetadataType columnMetadataType = _metadataTypeService.GetByName("Columns");
            IEnumerable<Field> columnFields = _fieldService.GetAllForMetadataType(columnMetadataType);
            _fieldsByMetadataTypeId.Add(columnMetadataType.Id.GetValueOrThrow(), columnFields.ToList());

            MetadataType databaseMetadataType = _metadataTypeService.GetByName("Bases");
            IEnumerable<Field> databaseFields = _fieldService.GetAllForMetadataType(databaseMetadataType);
            _fieldsByMetadataTypeId.Add(databaseMetadataType.Id.GetValueOrThrow(), databaseFields.ToList());

            MetadataType viewMetadataType = _metadataTypeService.GetByName("View");
            IEnumerable<Field> viewFields = _fieldService.GetAllForMetadataType(viewMetadataType);
            _fieldsByMetadataTypeId.Add(viewMetadataType.Id.GetValueOrThrow(), viewFields.ToList());

            MetadataType tableMetadataType = _metadataTypeService.GetByName("Tables");
            IEnumerable<Field> tableFields = _fieldService.GetAllForMetadataType(tableMetadataType);
            _fieldsByMetadataTypeId.Add(tableMetadataType.Id.GetValueOrThrow(), tableFields.ToList());
        }
    }
}
