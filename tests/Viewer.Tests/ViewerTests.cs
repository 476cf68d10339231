/*
 * Tests of the viewer program's parts that run under Mono: the patient header's FileMan date
 * and the ini flags read at start.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using VELVOVO.EHRDisplay.Viewer;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
using Xunit;

namespace Viewer.Tests
{
    public class ViewerTests
    {
        /// <summary>
        /// Only a seven-character numeric string with a valid month gives a date; the other cases
        /// give an empty string.
        /// </summary>
        [Theory]
        [InlineData("2850315", "15-Mar-1985")]
        [InlineData("285031", "")]     // not seven characters
        [InlineData("2851315", "")]    // month 13
        [InlineData("28503AB", "")]    // not a number
        public void GetDateString_ReadsFileManDate(string text, string expected)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the month abbreviation as "Mar" whatever the machine's
            // culture. The finally block restores the culture so later tests are not affected.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                Assert.Equal(expected, new MainViewModel().GetDateString(text));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void Read_TakesIniFlagsAndTestDataUpToFirstGap()
        {
            // The ini file is written beside the assembly that holds GlobalVars, under the same
            // name with an .ini extension.
            string iniPath = Path.ChangeExtension(typeof(GlobalVars).Assembly.Location, ".ini");
            // EnableLog=1 must read as true, the spaces around "=" must be trimmed, and the
            // comment line is ignored. Because Data1 is missing, only Data0 is taken.
            File.WriteAllLines(iniPath, new[] {
                "[Debug]", "EnableLog=1", "CaptureFolder = C:\\Capture", "LoadTestData=true",
                "; comment", "[TestData]", "Data0=first", "Data2=third" });
            try
            {
                // TestData is static, so it is cleared first to hold only what this Read loads.
                GlobalVars.TestData.Clear();
                GlobalVars.Read();
                Assert.True(GlobalVars.EnableLog);
                // EnableAttach is absent from the file, so it is expected to stay false.
                Assert.False(GlobalVars.EnableAttach);
                Assert.Equal("C:\\Capture", GlobalVars.CaptureFolder);
                Assert.Equal(new List<string> { "first" }, GlobalVars.TestData);
            }
            finally
            {
                // The ini file is deleted so it cannot affect other tests that start the viewer.
                File.Delete(iniPath);
            }
        }
    }
}
