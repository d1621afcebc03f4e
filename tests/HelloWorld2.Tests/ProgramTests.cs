/*
 * Runs the HelloWorld2 program once as a separate dotnet process, shares its standard output
 * across the tests, and checks that four test cases each print a pass line. Another test makes
 * this assembly the entry assembly, so the controller's startup scan covers the helper methods
 * Harmony cannot patch and must finish without an exception.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using InFlyMock.Core;
using Xunit;

namespace HelloWorld2.Tests
{
    public class ProgramTests
    {
        #region private variables
        // the program runs on its own: in-process, the test host would be the entry assembly
        private static readonly Lazy<string> output = new Lazy<string>(runProgram);
        #endregion private variables

        #region private functions
        private static string runProgram()
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet", "HelloWorld2.dll");
            // HelloWorld2.dll has to sit in the test output folder, since the process is started
            // from there.
            info.WorkingDirectory = AppContext.BaseDirectory;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            using (Process process = Process.Start(info))
            {
                // Closing input at once lets any console read in the program see end of input
                // instead of waiting.
                process.StandardInput.Close();
                string text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return text;
            }
        }

        // methods in the entry assembly that Harmony can't patch, which the controller must start beside
        private static T identity<T>(T value)
        {
            return value;
        }

        private static int length(ref Span<int> values)
        {
            return values.Length;
        }

        private static Span<int> asSpan(int[] values)
        {
            return values;
        }

        private static ref int first(int[] values)
        {
            return ref values[0];
        }
        #endregion private functions

        #region tests
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void testCasePasses(int testCase)
        {
            Assert.Contains(" >>>> testCase" + testCase + " Pass <<<< ", output.Value);
        }

        [Fact]
        public void controllerStartsWithUnpatchableMethodsInEntryAssembly()
        {
            Assembly entry = Assembly.GetEntryAssembly();
            // Controller's static constructor runs on first use here and scans this assembly; if
            // it already ran in this process, no new scan happens.
            Assembly.SetEntryAssembly(typeof(ProgramTests).Assembly);
            try
            {
                Controller.clearExpectation();
            }
            finally
            {
                // Restores the entry assembly even when startup throws, so later code sees the
                // earlier value.
                Assembly.SetEntryAssembly(entry);
            }
        }
        #endregion tests
    }
}
