using Xunit;

// The current culture and the localized strings are process-wide singletons.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
