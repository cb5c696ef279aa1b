namespace CalreVik.Framework.Mapping
{
    /// <summary>
    /// Both types must be reference types, so the two ToInstance methods can fill an object the
    /// caller already holds. Map and ReverseMap return a result, while the ToInstance methods
    /// return nothing and write into the given target. The caller keeps ownership of that target.
    /// </summary>
    public interface IMapper<TSource, TTarget> 
        where TSource : class 
        where TTarget: class
    {
        /// <summary>
        /// Mapping from source class to target class
        /// 
        /// Example : Model => Entity
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        TTarget Map(TSource source);

        /// <summary>
        /// Reverse mapping from target class to source class
        /// 
        /// Example : Entity => Model
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        TSource ReverseMap(TTarget source);

        /// <summary>
        /// Mapping from models to existing Entity instance
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        void MapToInstance(TSource source, TTarget target);

        /// <summary>
        /// Reverse mapping from Entity instance to existing models
        /// </summary>
        /// <param name="source"></param>
        /// <param name="target"></param>
        void ReverseMapToInstance(TTarget source, TSource target);
    }
}
