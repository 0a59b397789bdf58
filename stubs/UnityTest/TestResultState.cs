// Stand-in for Unity Test Tools' TestResultState (test plug-in), written from the project's ITestResult.
// The states that ITestResult's comments name, and success.
namespace UnityTest
{
	public enum TestResultState
	{
		Success,
		Failed,
		Skipped,
		NotRunnable,
		ExpectedExceptionFailed
	}
}
