using Xunit;

// The tests share the stand-ins and, for the windows, one UI thread's worth of WinForms under Mono.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
