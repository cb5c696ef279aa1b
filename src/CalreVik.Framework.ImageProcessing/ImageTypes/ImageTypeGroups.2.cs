/*
 * Builds lists of the predefined JPEG and PNG types for passing as allowed formats. Each property
 * returns a new array on every call, but the entries are the shared instances from
 * ImageTypeDefinitions.
 */
using System.Collections.Generic;
using System.Linq;

namespace CalreVik.Framework.ImageProcessing.ImageTypes
{
    public class ImageTypeGroups
    {
        public static IEnumerable<IImageType> AllJpgFormats
        {
            get
            {
                return new IImageType[]
                {
                    ImageTypeDefinitions.Jpg,
                    ImageTypeDefinitions.Jpeg
                };
            }
        }

        public static IEnumerable<IImageType> AllPngFormats
        {
            get
            {
                return new IImageType[]
                {
                    ImageTypeDefinitions.Png,
                    ImageTypeDefinitions.Png00,
                    ImageTypeDefinitions.Png8,
                    ImageTypeDefinitions.Png24,
                    ImageTypeDefinitions.Png32,
                    ImageTypeDefinitions.Png48,
                    ImageTypeDefinitions.Png64
                };
            }
        }

        public static IEnumerable<IImageType> GetAllWebFormats()
        {
            // Union compares by reference here, because ImageType does not override equality. The
            // two lists hold distinct instances, so the result has all nine types.
            return AllJpgFormats.Union(AllPngFormats);
        }
    }
}
