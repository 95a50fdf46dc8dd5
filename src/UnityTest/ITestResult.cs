/*
 * Eight test outcome states, Inconclusive 0 to Cancelled 7, and a read-only view of one test's
 * result, timing and failure details.
 */
namespace UnityTest
{
    public enum TestResultState
    {
        Inconclusive,
        NotRunnable,
        Skipped,
        Ignored,
        Success,
        Failure,
        Error,
		Cancelled
    }
}

public interface ITestResult
{
    UnityTest.TestResultState ResultState { get; }
    string Message { get; }
    bool Executed { get; }
    string Name { get; }
    string FullName { get; }
    bool IsSuccess { get; }
    double Duration { get; }
    string StackTrace { get; }
}
