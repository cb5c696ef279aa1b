/*
 * Base class for browser extension metadata models. It stores the services it receives, and its
 * protected Load fills the display fields from one metadata instance. Load copies the ID, main
 * label and type ID, then fetches the picture path for the type or technology and inlines it as
 * base64. It also builds an image tooltip from the type label, adding the state label in
 * parentheses and taking the state color when a state exists.
 */
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.Meta;
using CalreVik.BLL.Services.FieldValues;
using CalreVik.Framework.Extensions;
using CalreVik.Front.BLL.BrowserExtension;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.MVC;
using System;
using System.IO;

namespace CalreVik.Front.UI.Areas.Api.Models.BrowserExtension;

public class BrowserExtensionMetadataModelBase
{
    private readonly IWebsiteHostingHelper _websiteHostingHelper;
    private readonly IBrowserExtensionService _browserExtensionService;
    public long MetadataInstanceId { get; set; }
    public string MainLabel { get; set; }

    public MetadataInstance Instance { get; set; }
    public string Base64MetadataImgSource { get; set; }
    public bool IsTechnologyPicture { get; set; }
    public long MetadataTypeId { get; set; }

    public string TooltipTextImg { get; set; }
    public string StateColor { get; set; }

    public BrowserExtensionMetadataModelBase(IWebsiteHostingHelper websiteHostingHelper,
        IBrowserExtensionService browserExtensionService)
    {   
        this._websiteHostingHelper = websiteHostingHelper;
        this._browserExtensionService = browserExtensionService;
    }
    protected void Load(MetadataInstance metadataInstance, ILanguage language,
        IMetadataTypePictureService metadataTypePictureService)
    {
        Instance = metadataInstance;
        // Id and MetadataTypeId are read with .Value, so the instance must already carry both.
        MetadataInstanceId = metadataInstance.Id.Value;

        this.MainLabel = metadataInstance.GetMainLabel(language.Id.Value);
        this.MetadataTypeId = metadataInstance.MetadataTypeId.Value;

        var pictureUrl = metadataTypePictureService.GetPictureFor(metadataInstance, out bool isTechnologyPicture);

        // Leading directory separators are stripped so the path goes to GetBase64ForImage as a
        // relative path; with '/' as the separator, "/media/a.png" becomes "media/a.png".
        string imgUrl = pictureUrl.TrimStart(Path.DirectorySeparatorChar); 

        IsTechnologyPicture = isTechnologyPicture;
        this.Base64MetadataImgSource = _browserExtensionService.GetBase64ForImage(imgUrl);

        TooltipTextImg = metadataInstance.MetadataType.GetLabel(language);
        // Without a state, StateColor stays null and the tooltip is the type label alone.
        if (metadataInstance.State != null)
        {
            StateColor = metadataInstance.State.DisplayColor;
            // For example, type label Table and state label Draft give the tooltip "Table
            // (Draft)".
            var stateText = $" ({metadataInstance.State.GetLabel(language)})";
            
            TooltipTextImg += stateText;
        }
    }
}
