using UnityTest;

/// <summary>
/// Interface to a test result
/// </summary>
public interface ITestResult
{
	/// <summary>
	/// Gets the state of the result.
	/// This property is always set. If the test did not run, will contain <c>TestResult.Skipped</c>
	/// </summary>
	TestResultState ResultState { get; }

	/// <summary>
	/// Gets the message associated with a test failure.
	/// Provided for all <c>TestResult.Failed</c>, <c>TestResult.NotRunnable</c> and <c>TestResult.ExpectedExceptionFailed</c>.
	/// </summary>
	string Message { get; }

	/// <summary>
	/// True if this result corresponds to a test that was executed
	/// </summary>
	bool Executed { get; }

	/// <summary>
	/// The name of the test for this result
	/// </summary>
	string Name { get; }

	/// <summary>
	/// The full name of the test result
	/// </summary>
	string FullName { get; }

	/// <summary>
	/// The id of the test for this result
	/// </summary>
	string Id { get; }

	/// <summary>
	/// Gets a value indicating whether the test was successful. NOTE: if results for a test/method that has been dynamically loaded doesn't match, just Ignore them and add as skipped tests
	/// </summary>
	/// <value>
	/// <c>true</c> if this result was a success; otherwise, <c>false</c>.
	/// </value>
	bool IsSuccess { get; }

	/// <summary>
	/// Duration of the test run. Zero if the test wasn't run.
	/// </summary>
	double Duration { get; }
	/// <summary>
	/// Gets the stack trace associated with an error or failure. Not available in the Compact Framework 1.0.
	/// </summary>
	string StackTrace { get; }

}
