/*
 * Listener for an integration test run: start with the platform and tests, each test's start and
 * finish, the end of the run, and interruption with unrun tests.
 */
using System.Collections.Generic;

namespace UnityTest.IntegrationTestRunner
{
    public interface ITestRunnerCallback
    {
        void RunStarted(string platform, List<TestResult> testsToRun);
        void RunFinished(List<TestResult> testResults);
        void TestStarted(TestResult test);
        void TestFinished(TestResult test);
        void TestRunInterrupted(List<TestResult> testsNotRun);
    }
}
