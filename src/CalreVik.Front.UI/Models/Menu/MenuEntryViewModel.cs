/*
 * Builds one node of the navigation menu tree from an IMenuItem. Load copies the link, label and
 * ids, then picks either a picture path or a picture class from the item's PictureKey. It then
 * recurses into the item's children, keeping only those whose InternalName the licence service
 * reports as available. The same helper and services are handed down to every level, and
 * HasChildren reflects the filtered list.
 */
using CalreVik.BLL.Core.Entities.Domains;
using CalreVik.BLL.Core.Entities.Features;
using CalreVik.BLL.Core.Entities.Globalization;
using CalreVik.BLL.Core.Entities.ValueLists;
using CalreVik.BLL.Core.Services.Abstractions;
using CalreVik.BLL.Core.Utilities.DataTypes;
using CalreVik.BLL.Services.Globalization;
using CalreVik.Front.BLL.Pictures.MetadataPicture;
using CalreVik.Front.BLL.MVC.Navigation;
using CalreVik.BLL.Core.Entities.Meta;
using System.Collections.Generic;
using System.Linq;
using CalreVik.BLL.Services.Licence;
using CalreVik.BLL.Core.Entities.Licence;
using CalreVik.BLL.Services.Export;
using Microsoft.AspNetCore.Http;
using CalreVik.Front.BLL.Session;

namespace CalreVik.Front.UI.Models.Menu
{
    public class MenuEntryViewModel
    {

        public List<MenuEntryViewModel> Children
        {
            get;
            set;
        }


        public long MenuId
        {
            get;
            set;
        }


        public long? ParentMenuId
        {
            get;
            set;
        }

        public string Label
        {
            get;
            set;
        }

        public bool Clickable
        {
            get;
            set;
        }

        public string PictureClass
        {
            get;
            set;
        }

        public string PicturePath
        {
            get;
            set;
        }

        public string InternalName
        {
            get;
            set;
        }

        public string Link
        {
            get;
            set;
        }

        public void Load(IMenuItem menu, IMVCLinkHelper linkHelper, IMetadataTypePictureService metadataTypePictureService, ILicenceManagementService licenceManagementService, IMetadataTypeService metadataTypeService)
        {
            Link = linkHelper.GetLink(menu);
            InternalName = menu.InternalName;
            Label = menu.GetLabel();
            ParentMenuId = menu.ParentMenuId;
            MenuId = menu.Id.Value;

            // A null PictureKey makes the ?. chain null, and ?? false sends it to the next branch.
            // The match is case-sensitive, so a key ending in ".PNG" falls through to the picture
            // class branch.
            if (menu.PictureKey?.EndsWith(".png") ?? false)
            {
                // In the Import area the .png key is used directly as the path; every other area
                // looks up the picture of a metadata type.
                if (menu.Area == "Import")
                {
                    PicturePath = menu.PictureKey;
                }
                else
                {
                    // Drops the first character of Parameters and parses the rest as the metadata
                    // type id, so "/42" gives 42. This throws if Parameters is null or empty, or
                    // if the rest is not a number.
                    long typeId = long.Parse(menu.Parameters.Substring(1));
                    var metadataType = metadataTypeService.GetById(typeId);
                    PicturePath = metadataTypePictureService.GetPictureFor(metadataType, true);
                }
            }
            else if (string.IsNullOrEmpty(menu.PictureKey))
            {
                // Reached for a null or empty key, which is passed to the three-argument
                // GetPictureFor together with a null second argument.
                PicturePath = metadataTypePictureService.GetPictureFor(menu.PictureKey, null, true);
            }
            else
            {
                // Any other key is kept as a picture class, and PicturePath is not assigned.
                PictureClass = menu.PictureKey;
            }

            Clickable = menu.Clickable;
            Children = menu.Children.Where(c => licenceManagementService.IsModuleAvailable(c.InternalName)).Select(child =>
            {
                var menuEntryViewModel = new MenuEntryViewModel();

                menuEntryViewModel.Load(child, linkHelper, metadataTypePictureService, licenceManagementService, metadataTypeService);
                return menuEntryViewModel;
            }).ToList();
        }

        public bool HasChildren
        {
            get
            {
                // Relies on Children not being null; the constructor and Load both assign a list.
                return Children.Any();
            }
        }

        public MenuEntryViewModel()
        {
            this.Children = new List<MenuEntryViewModel>();
        }
    }
}
