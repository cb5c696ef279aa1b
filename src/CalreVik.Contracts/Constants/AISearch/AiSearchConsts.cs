namespace CalreVik.Contracts.Constants.AISearch
{
    public static  class AiSearchConsts
    {
        public const string DataSourceViewName = "[metadata].[View_WeightedFieldValues]";
        public const string FieldValuesVectorizationSkillset = "fieldvalues-vectorization";
        public const string OpenAiDeploymentModel = "text-embedding-3-large";
        /// <summary>
        /// Must equal the embedding size of OpenAiDeploymentModel. text-embedding-3-large returns
        /// 3072 dimensions by default, and a different size would not fit the index field.
        /// </summary>
        public const int VectorDimension = 3072;
        public const string ExhaustiveKnnVectorProfile = "exhaustive-knn-vector-profile";
        public const string ExhaustiveKnnAlgorithm = "exhaustive-knn-algorithm";
        public const string OpenAiVectorizer = "OpenAiVectorizer";
        public const string SemanticConfig = "SemanticConfig";
        /// <summary>
        /// Relative weights: an important field counts 1.5 times a normal one, and a low field
        /// counts half.
        /// </summary>
        public const double ImportantWeight = 1.5;
        public const double NormalWeight = 1;
        public const double LowWeight = 0.5;
        public const int MaximumSizeOfVectorizableText = 10000; //on se limite à 10.000 pour la vectorisation (même dans AI search démarche quand même consistance)
        public const string VectorInputFieldMappingEntry = "text";
        public const string VectorOutputFieldMappingEntry = "embedding";
        public const int MaximumIndexationIteration = 1000; // tentative d'indéxation, si le seuil est atteint c'est qu'il y a un problème sur notre client.
    }

    public enum AiSearchIndexerResultEnum
    { 
      OperationSuccess,
      AttemptIterrationThreshold,
      AzureError,
      MaximumIterationThresholdReached = AttemptIterrationThreshold
    }
}
