/*
 * Wraps an ImageMagick format value so callers can ask for its name, whether it counts as
 * web-ready, and its file extension. StringType is the enum member's name, and both other
 * properties compare against that string, so every check runs on the name rather than on the enum
 * value.
 */
using System;
using ImageMagick;
using CalreVik.Framework.Helpers;
using CalreVik.Framework.ImageProcessing.Abstractions;

namespace CalreVik.Framework.ImageProcessing.ImageTypes
{
    internal class ImageType : IImageType
    {
        public string StringType => MagickFormatType.ToString();

        /// <summary>
        /// return the MagickFormat corresponding to the parsed format, like 'A' , 'PICL', 'PNG', etc...
        /// </summary>
        internal MagickFormat MagickFormatType { get; set; }

        /// <summary>
        /// Jpg and Jpeg match exactly, while every format whose name starts with "Png" (Png, Png8,
        /// Png32 and so on) counts as well.
        /// </summary>
        public bool IsWebOptimized => StringType == MagickFormat.Jpg.ToString() || StringType == MagickFormat.Jpeg.ToString() || StringType.StartsWith("Png");

        public string Extension
        {
            get
            {
                if (StringType == MagickFormat.Jpg.ToString() || StringType == MagickFormat.Jpeg.ToString())
                {
                    return ".jpg";
                }
                else if (StringType.StartsWith("Png"))
                {
                    return ".png";
                }
                else
                {
                    // Any format outside the Jpg and Png families throws here, so
                    // ResizePreserveRatio fails for such targets when it picks the output
                    // extension.
                    throw new NotImplementedException("Not (yet) handled image type : " + StringType);
                }
            }
        }

        internal ImageType(string imageType)
        {
            try
            {
                // Failures of any kind come out as ArgumentException carrying the input string and
                // the original cause.
                MagickFormatType = EnumTools.Parse<MagickFormat>(imageType);
            }
            catch (Exception e)
            {
                throw new ArgumentException("Unable to parse the string format as a valid format : " + imageType, e);
            }
        }

        internal ImageType(MagickFormat imageType)
        {
            MagickFormatType = imageType;
        }
    }
}
