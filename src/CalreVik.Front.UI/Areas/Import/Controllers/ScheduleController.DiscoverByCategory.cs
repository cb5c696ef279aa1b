/*
 * Turns the result of a discovery call into the tree of DiscoverElementsActionViewModel nodes used
 * by a schedule import screen, or, for CSV, into a column preview. For reporting technologies,
 * each top-level repository gets its own node. Its documents and semantic layers are attached
 * directly, and nested repositories are built by a recursive overload that hangs each subtree
 * under its parent. For other technologies, elements are grouped by runtime type under one title
 * node per category. Top-level nodes reach the model through AddToDiscoverElementIfNoExist. The
 * CSV path sets up one of two import services, runs ReadFile, and copies the parsed columns and
 * any abort message back into the model and response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Autofac;
using Kendo.Mvc.UI;
using CalreVik.BLL.Core.Collections.Fields;
using CalreVik.BLL.Core.Entities.Associations;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Entities.Meta.Abstractions;
using CalreVik.BLL.Core.Entities.Scheduler;
using CalreVik.BLL.Core.Services.Meta;
#nullable disable
using CalreVik.BLL.Services.Meta.Criteria;
using CalreVik.BLL.Services.NavigationContext;
using CalreVik.BLL.Services.Security.UserSecurity;
using CalreVik.Contracts.Constants;
using CalreVik.Contracts.Resources;
using CalreVik.Connectivity.Api.Dto;
using CalreVik.Connectivity.Models.Cartography.Elements;
using CalreVik.Connectivity.Models.Cartography.Elements.Csv;
using CalreVik.Connectivity.Models.Cartography.Elements.Databases;
using CalreVik.Connectivity.Models.Cartography.Elements.ETL;
using CalreVik.Connectivity.Models.Cartography.Elements.Reporting;
using CalreVik.Front.BLL.ImportCsvModelService;
using CalreVik.Front.BLL.MVC.Controllers;
using CalreVik.Front.UI.Areas.Common.Models;
using CalreVik.Front.UI.Areas.Import.Controllers;
using CalreVik.Front.UI.Areas.Import.Models.Import;
using CalreVik.Front.UI.Areas.Import.Models.Schedule;
using CalreVik.Framework.ExecutionMessages;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.FileSystem.FileExport.Service;
using CalreVik.Framework.FileSystem.FileImport.FlatFile;
using CalreVik.Framework.FileSystem.FileImport.Result;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.Net;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;

namespace CalreVik.Front.UI.Areas.Import.Controllers;

public partial class ScheduleController : CalreVikControllerBase
{
    #region Discover For DataVisualization

    /// <summary>
    /// To generate discover for SAP BO, Strategy, SSRS
    /// </summary>
    private void GenerateDiscoverForDataVisualization(
        DiscoverElementsResponse discoverResponse,
        ScheduleImportActionViewModel scheduleImportActionModel,
        List<string> identifiers,
        long scheduleTechnologyId,
        string scheduleTechnologyName)
    {
        // The database list is built once per discovery and handed both to the UI selector and
        // down every recursive call, so the metadata lookup is not repeated per repository.
        List<DatabaseIntermediaire> dataBaseIntermediaire = CreateListOfExistingDatabaseInCalreVik();
        scheduleImportActionModel.SelectableDataBases = dataBaseIntermediaire;
        foreach (ICartographyElement element in discoverResponse.Elements)
        {
            // Direct cast: every top-level element is expected to be a RepositoryElement, and any
            // other type throws InvalidCastException here.
            RepositoryElement repository = (RepositoryElement)element;
            // A node is read-only when its raw Uid appears in identifiers; the same test is
            // applied to documents and semantic layers below.
            bool read_only = identifiers.Contains(repository.Uid);
            var discoverElementsRepository = new DiscoverElementsActionViewModel
            {
                InternalName = repository.Name,
                Id = repository.Uid,
                HasChildren = true,
                ReadOnly = read_only,
                TypeElement = "Rep"
            };

            // Only for these three technologies is the repository node made non-checkable; for the
            // others it keeps the view model's default.
            if (scheduleTechnologyName is "SAPBIDocument"
                or "SSRS"
                or "Strategy")
            {
                discoverElementsRepository.Checkable = false;
            }

            foreach (RepositoryElement childrenRepository in repository.Repositories)
            {
                // The overload builds the child's whole subtree and attaches it to
                // discoverElementsRepository, so nested folders appear before the documents and
                // semantic layers added next.
                GenerateDiscoverForDataVisualization(childrenRepository, identifiers, discoverElementsRepository, scheduleTechnologyId, scheduleTechnologyName, dataBaseIntermediaire);
            }

            // Documents stored directly in a top-level repository become non-checkable leaves;
            // their type code comes from GetElementType using the document's Type.
            foreach (DocumentElement doc in repository.Documents)
            {
                bool readOnlyDoc = identifiers.Contains(doc.Uid);
                var discoverElementsRepositoryDoc = new DiscoverElementsActionViewModel
                {
                    InternalName = doc.Name,
                    Id = doc.Uid,
                    ReadOnly = readOnlyDoc,
                    TypeElement = this.GetElementType(scheduleTechnologyName, doc.Type),
                    HasChildren = false,
                    Checkable = false,
                    Expanded = false
                };

                discoverElementsRepository.ChildElement.Add(discoverElementsRepositoryDoc);
            }

            foreach (SemanticLayerElement univers in repository.SemanticLayers)
            {
                bool readOnlyDoc = identifiers.Contains(univers.Uid);
                // Dots in the Uid are escaped with a backslash, so "a.b" becomes "a\.b" as the
                // node Id, while the read-only test just above still uses the unescaped Uid. Here
                // semantic layers are added whatever the technology, unlike the Unv/Unx filtering
                // in the recursive overload.
                string trimPathUnivers = univers.Uid.Replace(".", "\\.");
                var discoverElementsRepositoryUni = new DiscoverElementsActionViewModel
                {
                    InternalName = univers.Name,
                    Id = trimPathUnivers,
                    ReadOnly = readOnlyDoc,
                    TypeElement = "Sem",
                    HasChildren = false,
                    Expanded = false
                };

                discoverElementsRepository.ChildElement.Add(discoverElementsRepositoryUni);
            }

            // A repository with no children at all cannot be checked under the two universe
            // technologies, so an empty folder is not selectable there.
            if (discoverElementsRepository.ChildElement.Any() == false)
            {
                if (scheduleTechnologyName is "SAPBIUnivers"
                    or "SAPBIIdt")
                {
                    discoverElementsRepository.Checkable = false;
                }
            }

            // The finished top-level node, with its whole subtree, is passed with the model's
            // DiscoverElements list to AddToDiscoverElementIfNoExist.
            AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElementsRepository);
        }
    }
    #endregion

    #region Discover For All Category

    /// <summary>
    /// To generate discover for All Category
    /// Common -> Storage | Flow | Document
    /// </summary>
    private void GenerateDiscoverForAllCategory(
        DiscoverElementsResponse discoverResponse,
        ScheduleImportActionViewModel scheduleImportActionModel,
        List<string> identifiers,
        string scheduleTechnologyName)
    {
        // Elements are split by runtime type into three groups in the fixed order Storage, Flow,
        // Doc. An empty group produces no title node, and elements of any other type are not
        // shown.
        List<ICartographyElement> storages = discoverResponse.Elements.Where(d => d is DatabaseElement).ToList();
        if (storages.Any())
        {
            this.GenerateChildDiscoverForAllCategory(storages, scheduleImportActionModel, identifiers, "Storage");
        }

        List<ICartographyElement> treatments = discoverResponse.Elements.Where(d => d is TreatmentElement).ToList();
        if (treatments.Any())
        {
            this.GenerateChildDiscoverForAllCategory(treatments, scheduleImportActionModel, identifiers, "Flow");
        }

        List<ICartographyElement> documents = discoverResponse.Elements.Where(d => d is DocumentElement).ToList();
        if (documents.Any())
        {
            this.GenerateChildDiscoverForAllCategory(documents, scheduleImportActionModel, identifiers, "Doc");
        }
    }

    private void GenerateChildDiscoverForAllCategory(List<ICartographyElement> childElements, ScheduleImportActionViewModel scheduleImportActionModel, List<string> identifiers, string typeElement)
    {
        // The label stays empty for any typeElement other than the three handled cases; the
        // callers above pass only those three.
        string categoryLabel = string.Empty;
        switch (typeElement)
        {
            case "Storage":
                categoryLabel = this.UITranslationProvider.GetLabel("Connectivity.Infos", "storageDiscoverType", null);
                break;
            case "Flow":
                categoryLabel = this.UITranslationProvider.GetLabel("Connectivity.Infos", "flowDiscoverType", null);
                break;
            case "Doc":
                categoryLabel = this.UITranslationProvider.GetLabel("Connectivity.Infos", "documentDiscoverType", null);
                break;

        }

        // The translated category label serves as both display name and Id of the title node,
        // which starts expanded and checkable.
        var discoverElementsNode = new DiscoverElementsActionViewModel
        {
            InternalName = categoryLabel,
            Id = categoryLabel,
            HasChildren = true,
            Expanded = true,
            Checkable = true,
            TypeElement = typeElement,
            IsTitle = true
        };

        foreach (ICartographyElement childElement in childElements)
        {
            // Storage elements are keyed by Name and the others by Uid, both for the read-only
            // test and for the node Id. For example, a database named "Sales" gets Id "Sales" and
            // is read-only when "Sales" is in identifiers.
            var isNameStorage = typeElement == "Storage";
            bool read_only = isNameStorage ? identifiers.Contains(childElement.Name) : identifiers.Contains(childElement.Uid);
            var discoverElementsRepository = new DiscoverElementsActionViewModel
            {
                InternalName = childElement.Name,
                Id = isNameStorage ? childElement.Name : childElement.Uid,
                ReadOnly = read_only,
                TypeElement = typeElement,
                HasChildren = false,
                Expanded = false
            };

            discoverElementsNode.ChildElement.Add(discoverElementsRepository);
        }

        // One title node per category, carrying all its elements as leaves, is handed to
        // AddToDiscoverElementIfNoExist.
        AddToDiscoverElementIfNoExist(scheduleImportActionModel.DiscoverElements, discoverElementsNode);
    }
    #endregion

    /// <summary>
    /// To generate discover for DataVisualization
    /// </summary>
    private void GenerateDiscoverForDataVisualization(
        RepositoryElement repositoryElement,
        List<string> identifiers,
        DiscoverElementsActionViewModel discoverElementParents,
        long scheduleTechnologyId,
        string scheduleTechnologyName,
        List<DatabaseIntermediaire> dataBaseIntermediaire)
    {
        // Builds the node for a nested repository, recursing first so its sub-folders come before
        // its own leaf elements.
        bool readOnly = identifiers.Contains(repositoryElement.Uid);
        var discoverElementsRepository = new DiscoverElementsActionViewModel
        {
            InternalName = repositoryElement.Name,
            Id = repositoryElement.Uid,
            TypeElement = "Rep",
            HasChildren = true,
            ReadOnly = readOnly
        };

        foreach (RepositoryElement repository in repositoryElement.Repositories)
        {
            this.GenerateDiscoverForDataVisualization(repository, identifiers, discoverElementsRepository, scheduleTechnologyId, scheduleTechnologyName, dataBaseIntermediaire);
        }

        // Semantic layers are typed "Unv" or "Unx" from IsUnv/IsUnx. A layer that is neither keeps
        // an empty type and falls into the final else below, so it is added for every technology.
        foreach (ICartographyElement childElement in repositoryElement.GetChildElements())
        {
            bool readOnlyDoc = identifiers.Contains(childElement.Uid);

            // Convert Element Category
            string typeElement = string.Empty;
            if (childElement is SemanticLayerElement semanticLayerElement)
            {
                if (semanticLayerElement.IsUnv())
                {
                    typeElement = "Unv";
                }
                else if (semanticLayerElement.IsUnx())
                {
                    typeElement = "Unx";
                }
            }
            else
            {
                typeElement = this.GetElementType(scheduleTechnologyName, childElement.TypeName);
            }

            var discoverElementsChild = new DiscoverElementsActionViewModel
            {
                InternalName = childElement.Name,
                Id = childElement.Uid,
                ReadOnly = readOnlyDoc,
                TypeElement = typeElement,
                HasChildren = false,
                Checkable = false,
                Expanded = false,
            };

            // Universe leaves are filtered by technology: "Unx" is kept only under SAPBIIdt and
            // "Unv" only under SAPBIUnivers. For example, with SAPBIUnivers a .unx layer is
            // dropped. Every other element type is always added.
            if (typeElement == "Unx")
            {
                if (scheduleTechnologyName == "SAPBIIdt")
                {
                    discoverElementsRepository.ChildElement.Add(discoverElementsChild);
                }
            }
            else if (typeElement == "Unv")
            {
                if (scheduleTechnologyName == "SAPBIUnivers")
                {
                    discoverElementsRepository.ChildElement.Add(discoverElementsChild);
                }
            }
            else
            {
                discoverElementsRepository.ChildElement.Add(discoverElementsChild);
            }
        }

        // Checked after filtering, so a folder holding only universes of the other kind also
        // becomes non-checkable.
        if (discoverElementsRepository.ChildElement.Any() == false)
        {
            if (scheduleTechnologyName is "SAPBIUnivers"
                or "SAPBIIdt")
            {
                discoverElementsRepository.Checkable = false;
            }
        }

        // The node is attached only once its subtree is complete. The parent's HasChildren is
        // recomputed and is true from here on.
        discoverElementParents.ChildElement.Add(discoverElementsRepository);
        discoverElementParents.HasChildren = discoverElementParents.ChildElement.Any();
    }

    /// <summary>
    /// To create DatabaseIntermediaire For Selector UI 
    /// </summary>
    private List<DatabaseIntermediaire> CreateListOfExistingDatabaseInCalreVik()
    {
        // Lists every instance of the "Bases" metadata type as main label plus technology in
        // parentheses. For example, label "Sales" and technology "Oracle" give "Sales(Oracle)",
        // and a missing technology gives "Sales()". The Id is the instance Id as a string.
        List<DatabaseIntermediaire> dataBaseIntermediaire = new List<DatabaseIntermediaire>();
        MetadataType databaseMetadataType =
            this.MetadataTypeService.GetByName("Bases");
        List<MetadataInstance> databaseDataInCalreVik = this.MetadataInstanceSearchService
            .GetAllForMetadataType(databaseMetadataType).ToList();

        // Get the field of type tools
        Field fieldTableToolsTechnology = this.FieldService.GetFieldByName(
            "Technology",
            databaseMetadataType);

        foreach (MetadataInstance instanceDataBase in databaseDataInCalreVik)
        {
            // The tool technology label is tried first. Only when it is null or empty is the
            // "Technology" field value read in the active language.
            string? nameDataBase = instanceDataBase.FieldValues
                .GetToolTechnologyLabel(null);
            if (string.IsNullOrEmpty(nameDataBase))
            {
                nameDataBase = instanceDataBase.FieldValues
                    .GetActiveFieldValue(fieldTableToolsTechnology, this.NavigationContextManager.ActiveLanguageId, true)?.Value;
            }

            var oneRowDatabases =
                new DatabaseIntermediaire
                {
                    Name = instanceDataBase.GetMainLabel() + "(" + nameDataBase + ")",
                    Id = instanceDataBase.Id.ToString()
                };
            dataBaseIntermediaire.Add(oneRowDatabases);
        }

        return dataBaseIntermediaire;
    }

    private void GenerateDiscoverForCsv(DiscoverElementsResponse discoverResponse, ScheduleImportActionViewModel scheduleImportActionModel, ScheduleTechnology scheduleTechnology)
    {
        // The text qualifier is fixed to a double quote; only the separator comes from the user.
        char textQualifier = '"';

        // With "Other", Convert.ToChar needs a string of exactly one character and throws
        // otherwise. Any other choice is looked up by key in CsvSeparators, and First throws
        // InvalidOperationException when the key is absent.
        char separator = scheduleImportActionModel.SeparatorSelected == "Other"
            ? Convert.ToChar(scheduleImportActionModel.OtherSeparator)
            : CalreVik.Contracts.Constants.CsvSeparator.CsvSeparators.Separator.First(pair => pair.Key == scheduleImportActionModel.SeparatorSelected).Value;

        bool columnHeader = scheduleImportActionModel.ColumnHeader;
        bool autoMapping = scheduleImportActionModel.AutoMapping;

        var settings = new FileParsingSettings(
            columnHeader,
            separator,
            textQualifier,
            false,
            autoMapping,
            false
        );

        // The target language is loaded before parsing because its label is shown and both import
        // services receive it.
        Language targetLanguage = this.LanguageService.GetById((long)scheduleImportActionModel.LanguageId, false);

        MemoryFile fileImport = null;
        // Each element replaces fileImport, so when several elements are returned only the last
        // one's stream is read.
        foreach (ICartographyElement element in discoverResponse.Elements)
        {
            CsvElement csvElement = (CsvElement)element;

            // An element without a stream ends the whole method at once: no labels, columns or
            // messages are set on the model or response.
            if (csvElement == null || string.IsNullOrEmpty(csvElement.Stream))
            {
                return;
            }

            // The CSV text is re-encoded as UTF-8 bytes in memory, and the MIME type is guessed
            // from the element's file name.
            var ms = new MemoryStream(Encoding.UTF8.GetBytes(csvElement.Stream));

            fileImport = new MemoryFile(
                csvElement.Name,
                MimeHelper.GuessMimeType(csvElement.Name),
                ms
                );

        }

        ImportReadFileResult result = null;

        // These labels describe the chosen language, metadata type and ancestry path back to the
        // user alongside the preview.
        scheduleImportActionModel.LabelLanguageSelected = targetLanguage.GetLabel();

        MetadataType metadataType = this.MetadataTypeService.GetById((long)scheduleImportActionModel.MetadataTypeId, false, false);
        scheduleImportActionModel.LabelMetadataTypeSelected = metadataType.GetLabel();
        scheduleImportActionModel.MetadataTypeAncestryLabelSelected = this.ImportCsvModelService.LoadingSelectedAncestryLabel(scheduleImportActionModel);
        foreach (var associationElement in scheduleImportActionModel.AssociationElements)
        {
            if (string.IsNullOrEmpty(associationElement.Ancestry))
            {
                associationElement.AncestryLabel = this.MetadataTypeService.GetById(associationElement.Element.MetadataTypeId.GetValueOrThrow(), false, false).GetLabel();
                continue;
            }

            // Ancestry holds metadata type ids separated by dashes. For example, "12-40" becomes
            // the labels of types 12 and 40 joined as "Label12->Label40". A non-numeric part makes
            // Convert.ToInt64 throw FormatException.
            List<long> filedIds = associationElement.Ancestry.Split('-').Select(id => Convert.ToInt64(id)).ToList();
            var ids = filedIds.Select(id => this.MetadataTypeService.GetById(id, false, false).GetLabel()).ToList();
            associationElement.AncestryLabel = string.Join("->", ids);
        }

        // The active user's domain, role and metadata rights are passed to whichever import
        // service reads the file.
        List<DomainRoleMetadataRights> userRights = this.ActiveUserRightsProvider.GetNavigationRights(false).AllUserDomainRoleMetadataRights;
        // The metadata service gets rights, domain, user, language and type assigned before
        // ReadFile. RightsAcrossDomains holds one RoleAndDomain per distinct DomainId and RoleId
        // pair, so duplicate pairs collapse into one.
        if (scheduleTechnology.InternalName == "Csv_Metadata_Automatic"
            || scheduleTechnology.InternalName == "Csv_MetadataTranslations_Automatic")
        {
            this.MetadataCsvImportService.UserDomainRoleMetadataRights = userRights;
            this.MetadataCsvImportService.Domain = this.NavigationContextManager.ActiveDomain;
            this.MetadataCsvImportService.ActingUser = this.NavigationContextManager.User;

            INavigationRightsCache fullRightCache = this.ActiveUserRightsProvider.GetNavigationRights(false);
            List<RoleAndDomain> rightsAcrossDomains = fullRightCache.AllUserDomainRoleMetadataRights
                .DistinctBy(rd => new { rd.DomainId, rd.RoleId })
                .Select(drmr => new RoleAndDomain(this.RoleService, this.DomainService) { RoleId = drmr.RoleId, DomainId = drmr.DomainId }).ToList();
            this.MetadataCsvImportService.RightsAcrossDomains = rightsAcrossDomains;
            this.MetadataCsvImportService.TargetLanguage = targetLanguage;
            this.MetadataCsvImportService.MetadataType = metadataType;

            result = this.MetadataCsvImportService.ReadFile(fileImport, settings);
        }
        else if (scheduleTechnology.InternalName == "Csv_Association_Automatic"
                 || scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
        {

            // Data-quality imports use the first data-quality association definition found for the
            // metadata type, and First throws when there is none. Association imports use the
            // definition the user selected.
            if (scheduleTechnology.InternalName == "Csv_DataQuality_Automatic")
            {
                IEnumerable<AssociationDefinition> dataQualityAssociationDefinitions = this.AssociationDefinitionSearchService.FindDataQualityAssociationDefinitionForMetadataType(metadataType);
                this.AssociationCsvImportService.AssociationDefinition = dataQualityAssociationDefinitions.First();
            }
            else
            {
                AssociationDefinition ad = this.AssociationDefinitionService.GetById((long)scheduleImportActionModel.AssociationDefinitionId, false, false);
                this.AssociationCsvImportService.AssociationDefinition = ad;
            }


            // The association service receives the same context as the metadata path before its
            // ReadFile call.
            this.AssociationCsvImportService.UserDomainRoleMetadataRights = userRights;
            this.AssociationCsvImportService.Domain = this.NavigationContextManager.ActiveDomain;
            this.AssociationCsvImportService.ActingUser = this.NavigationContextManager.User;
            this.AssociationCsvImportService.TargetLanguage = targetLanguage;

            result = this.AssociationCsvImportService.ReadFile(fileImport, settings);
        }

        // Add message of error
        if (result.Status == ImportStatusEnum.Aborted)
        {
            // An aborted read adds one response message whose complement joins every read message
            // with " ; ". The columns below are still copied.
            var oneReturnMessages = new GlobalConnectivityMessage
            {
                ScheduleMessageKey = "ErrorDuringImportMetadataWithComplement",
                ComplementMessage = string.Join(" ; ", result.Messages.GetMessages().Select(m => m.Message).ToList())
            };
            discoverResponse.ReturnMessages.Add(oneReturnMessages);
        }

        // Each parsed column is appended to the model's Columns with its header, data and column
        // index.
        result.Columns.ForEach(e =>
        {
            scheduleImportActionModel.Columns.Add(new ImportFilesColumnsViewModel
            {
                Header = e.Header,
                ColumnsData = e.Data,
                ColumnsIndex = e.ColumnIndex
            });
        });
    }
}
