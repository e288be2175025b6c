// One engine per process: the tests share the stand-in engine's state, so they run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
