using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualBasic.ApplicationServices;
using Xunit;

namespace wordpass.Tests {

    /// <summary>
    /// Mono's X11 clipboard holds the text only while the process that set it lives, so Main runs
    /// in this process, under an X display, and the clipboard is read back here.
    /// </summary>
    public class ClipboardTests {

        [Theory]
        [InlineData("/r:2", "{1}")]
        [InlineData("/r /s:9", "{0}\t{1}\t{2}")]
        [InlineData("/r:8", "{2}")]
        public void CopiesToTheClipboard(string sSwitches, string sExpected) {
            string[] aArguments = ("password /n:3 " + sSwitches).Split(' ');
            typeof(ConsoleApplicationBase).GetProperty("InternalCommandLine", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(My.MyProject.Application, new ReadOnlyCollection<string>(aArguments));
            TextWriter oOut = Console.Out;
            StringWriter oCapture = new StringWriter();
            Console.SetOut(oCapture);
            try {
                App.Main();
            } finally {
                Console.SetOut(oOut);
            }

            string[] aVariants = oCapture.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(3, aVariants.Length);
            Assert.Equal(string.Format(sExpected, aVariants), Clipboard.GetText());
        }
    }
}
