// Stand-in for Unity Test Tools' TestResultState (test plug-in), written from the project's ITestResult.
namespace UnityTest
{
	public enum TestResultState
	{
	}
}
