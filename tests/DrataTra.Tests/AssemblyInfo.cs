using Xunit;

// Windows Forms under Mono keeps one message loop: the tests that build forms run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
