using Xunit;

// Several tests hand a container to the program's static DependencyLocator: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
