/*
 * Contract for reading a file as an image and checking it against a set of allowed types.
 * ReadPicture returns the metadata, and both VerifyIsPicture overloads turn a failed read or a
 * disallowed type into false.
 */
using System.Collections.Generic;
using CalreVik.Framework.FileSystem.Types;
using CalreVik.Framework.ImageProcessing.ImageTypes;

namespace CalreVik.Framework.ImageProcessing.Abstractions
{
    public interface IPictureManager
    {
        /// <remarks>SVG are not opened !</remarks>
        public bool VerifyIsPicture(IMemoryFile pictureFile, IEnumerable<IImageType> allowedFormats = null);

        /// <remarks>SVG are not opened !</remarks>
        public bool VerifyIsPicture(IMemoryFile pictureFile, out PictureInfo picture, IEnumerable<IImageType> allowedFormats = null);
        /// <summary>
        /// Throws when the content cannot be read as an image.
        /// </summary>
        public PictureInfo ReadPicture(IMemoryFile pictureFile);
    }
}
