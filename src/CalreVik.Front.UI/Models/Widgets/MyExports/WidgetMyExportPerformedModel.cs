/*
 * One row of the user's exports widget. Load copies the file id, format name and creation date,
 * works out which entity and context the export came from and a complement text describing its
 * origin, then builds the download path from the file name and the creating user. Both keys must
 * parse into their enums or an exception stops the load; where the complement comes from depends
 * on the context.
 */
using CalreVik.BLL.Core.Entities.Export;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Services.Abstractions.Tags;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Export;
using CalreVik.Framework.Extensions;
using CalreVik.Framework.Helpers;
using CalreVik.Front.BLL.Export;
using System;

namespace CalreVik.Front.UI.Models.Widgets.MyExports
{
	public class WidgetMyExportPerformedModel
	{
		public WidgetMyExportPerformedModel()
		{

		}

		public long ExportFileId { get; set; }
		public string ExportFormat { get; set; }
		public string EntityExportedLabel { get; set; }
		public string Complement { get; set; }
		public DateTime? ExportDate { get; set; }
		public ExportContextEnum Context { get; set; }
		public ExportEntityEnum ExportEntity { get; set; }
		public string FormatedExportDate { get { return DateTimeTools.FormatToLightDisplay(ExportDate); } }
		public string ExportFilePath { get; set; }
		public void Load(ExportFile exportFile, IMetadataTypeService metadataTypeService, 
			IMetadataInstanceService metadataInstanceService, ITagService tagService, IExportFilePathService exportFilePathService, ExportServiceBase exportServiceBase)
		{
			ExportFileId = exportFile.Id.Value;
			ExportFormat = exportFile.ExportType.ToString();
			ExportDate = DataTypeConversionManager.ConvertToTimeZoneUser(exportFile.CreationTime);
			LoadContextExport(exportFile, metadataTypeService, metadataInstanceService, tagService, exportServiceBase);
			
			ExportFilePath = exportFilePathService.GetFilePathFromFilename(exportFile.Filename, exportFile.CreationUserId.GetValueOrThrow("Unable to resolve acting user"));
		}

		private void LoadContextExport(ExportFile exportFile, IMetadataTypeService metadataTypeService, IMetadataInstanceService metadataInstanceService, ITagService tagService, ExportServiceBase exportServiceBase)
		{
			// Enum.TryParse matches the key against member names or numeric text; the label shown
			// is the parsed member's description.
			if (Enum.TryParse(exportFile.ExportEntityKey, out ExportEntityEnum typedExportEntityContext))
			{
				EntityExportedLabel = typedExportEntityContext.GetDescription();
				ExportEntity = typedExportEntityContext;
			}
			else
			{
				throw new Exception("Unable to define entity exported");
			}

			if (Enum.TryParse(exportFile.ExportContextKey, out ExportContextEnum typedExportContext))
			{
				Context = typedExportContext;
			}
			else
			{
				throw new Exception("Unable to define context exported");
			}

			// Contexts not listed in this switch leave Complement null.
			switch (Context)
			{
				// Search exports describe their origin with the search text that was exported.
				case ExportContextEnum.SimpleSearch:
				case ExportContextEnum.AdvancedSearch:
				case ExportContextEnum.DataMarketplaceSearch:
					{
						Complement = exportFile.SearchContent;
						break;
					}
				case ExportContextEnum.DataMarketplaceFilter:
					{
						// Filter exports get their complement text from the export service.
						Complement = exportServiceBase.GetOriginComplementForExportFile(exportFile);
						break;
					}
				case ExportContextEnum.PortalSheet:
				case ExportContextEnum.AdvancedModuleSheet:
					{
						// Sheet exports are labelled with the main label of the instance whose id
						// is stored as origin; when GetById returns null, Complement stays null.
						MetadataInstance? metadataInstance = metadataInstanceService.GetById(exportFile.OriginEntityId.Value);
						if (metadataInstance != null)
						{
							Complement = metadataInstance.GetMainLabel();
						}
						break;
					}
				case ExportContextEnum.AdvancedModuleGrid:
				case ExportContextEnum.DashboardStatisticsGrid:
					{
						// Grid and statistics exports are labelled with the metadata type whose id
						// is stored as origin; when none is found, Complement stays null.
						MetadataType? metadataType = metadataTypeService.GetById(exportFile.OriginEntityId.Value);
						if (metadataType != null)
						{
							Complement = metadataType.GetLabel();
						}
						break;
					}
				case ExportContextEnum.TagGrid:

					{
						// Written out in full because, inside CalreVik.Front.UI.Models, Tag
						// names the Models.Tag namespace.
						CalreVik.BLL.Core.Entities.Tags.Tag? tag = tagService.GetById(exportFile.OriginEntityId.Value);
						if (tag != null)
						{
							Complement = tag.GetLabel();
						}
						break;
					}
			}
		}
	}
}
