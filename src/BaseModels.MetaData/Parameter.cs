/*
 * A parameter node holding a string Value. Treatement lists these nodes among its Target entries.
 */
namespace BaseModels.MetaData
{
    public  class Parameter: AbstractMetaData
    {
        public string Value { get; set; }   
         #region Methods override abstractMetadata

        public override AbstractMetaData Clone()
        {
            var metaData = new Parameter();
            CopyTo(metaData);
            return metaData;
        }

        #endregion
    }
}
