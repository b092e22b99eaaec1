using Xunit;

// The tests run one after the other: the database tests share one MariaDB, and with tests running
// in parallel Mono at times resolved a P/Invoke of PrinoNex without the dllmap of its .config
// (DllNotFoundException for odbccp32.dll).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
