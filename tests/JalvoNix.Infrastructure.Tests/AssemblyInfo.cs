using Xunit;

// The tests run one after the other: they create the message bus, and when test classes ran in parallel
// Mono 6.8 on arm64 at times loaded its classes on two threads at once and failed them
// (BadImageFormatException "Method has zero rva") or crashed the test host.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
