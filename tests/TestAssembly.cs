using Xunit;

// Windows Forms under Mono and the static settings store (SharedObjects) are not for parallel use.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
