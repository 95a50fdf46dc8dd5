// Stand-in for the third-party Unity Test Tools package: the result of one test. It lives beside the
// package's given ITestResult (the stubs project cannot see the game's types).
namespace UnityTest
{
    public class TestResult : ITestResult
    {
        public TestResultState ResultState { get; set; }
        public string Message { get; set; }
        public bool Executed { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public bool IsSuccess { get; set; }
        public double Duration { get; set; }
        public string StackTrace { get; set; }
    }
}
