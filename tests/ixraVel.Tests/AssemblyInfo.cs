// WinForms and libgdiplus under Mono are not safe across threads: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
