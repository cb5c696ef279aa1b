/*
 * A generic object node whose only addition is a Clone that returns an Object.
 */
namespace BaseModels.MetaData
{
    public  class Object:  AbstractMetaData
    {
        #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Object();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
