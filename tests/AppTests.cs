/*
 * Tests the wordpass program end to end by starting the built executable under Mono, writing to
 * its standard input and collecting its standard output. Every test goes through run, which also
 * requires exit code 0, and most split the result with lines. The tests fix the variant count and
 * length, the allowed replacement characters, the word prompt, loading a table file with fallback,
 * and the help and error output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace wordpass.Tests {

    /// <summary>
    /// Runs the built wordpass.exe under Mono as a user does, with its arguments and standard input.
    /// </summary>
    public class AppTests {

        private static string run(string sInput, params string[] aArguments) {
            string sExe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wordpass.exe");
            ProcessStartInfo oStart = new ProcessStartInfo("mono", "\"" + sExe + "\" " + string.Join(" ", aArguments.Select(s => "\"" + s + "\""))) {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            };
            using (Process oProcess = Process.Start(oStart)) {
                oProcess.StandardInput.Write(sInput);
                // Closing standard input ends the program's read of the word, so a test that pipes
                // in no word cannot hang.
                oProcess.StandardInput.Close();
                // Output is read to the end before WaitForExit, so a full pipe cannot stall the
                // child while the test waits.
                string sOutput = oProcess.StandardOutput.ReadToEnd();
                oProcess.WaitForExit();
                Assert.Equal(0, oProcess.ExitCode);
                return sOutput;
            }
        }

        private static string[] lines(string sOutput) {
            // Dropping empty entries keeps the final newline from producing an empty last element.
            return sOutput.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        [Fact]
        public void GeneratesVariantsWithinComplexity() {
            string[] aVariants = lines(run("", "PassWord", "/n:4", "-c:25"));

            Assert.Equal(4, aVariants.Length);
            foreach (string sVariant in aVariants) {
                Assert.Equal(8, sVariant.Length);
                int iChanged = 0;
                for (int i = 0; i < 8; i++) {
                    char cLetter = "password"[i];
                    if (sVariant[i] != cLetter) {
                        // Only the three letters listed may change, each to one of its characters;
                        // any other letter maps to an empty string, so a change there fails.
                        Assert.Contains(sVariant[i], cLetter == 'a' ? "4@" : cLetter == 's' ? "5$" : cLetter == 'o' ? "0" : "");
                        iChanged++;
                    }
                }
                // 8 letters at 25 percent: two of the four letters the table holds change.
                Assert.Equal(2, iChanged);
            }
        }

        [Fact]
        public void PromptsForTheWord() {
            string[] aOutput = lines(run("zz\n", "/n:1", "/c:100"));
            Assert.Equal(new[] { "enter word: 22" }, aOutput);

            // An empty line gives the prompt alone, with no variant and no newline.
            Assert.Equal("enter word: ", run("\n"));
        }

        [Fact]
        public void ReadsTheTableFile() {
            string sPath = Path.GetTempFileName();
            File.WriteAllText(sPath, "x,%\n111,*");
            try {
                // With the file, both o and x change; with a missing path, o becomes 0 and x
                // stays.
                Assert.Equal("*%\n", run("", "ox", "/n:1", "/c:100", "/t:" + sPath));
                Assert.Equal("0x\n", run("", "ox", "/n:1", "/c:100", "/t:" + sPath + ".missing"));
            } finally {
                File.Delete(sPath);
            }
        }

        [Fact]
        public void PrintsInfoAndHelp() {
            string sOutput = run("", "/?");
            Assert.StartsWith("wordpass v", sOutput);
            Assert.EndsWith(My.Resources.Resources.helpMessage + "\n", sOutput);
        }

        [Fact]
        public void UnknownSwitchPrintsErrorThenHelp() {
            // The error case still exits with 0, and its text is the syntax error, a blank line,
            // then exactly the help output.
            Assert.Equal(My.Resources.Resources.syntaxError + "\n\n" + run("", "-help"), run("", "password", "/x"));
        }
    }
}
