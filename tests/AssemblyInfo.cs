using Xunit;

// Xamarin.Forms state is process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
