/*
 * Generates password variants of a word given on the command line. getArguments fills a dictionary
 * with defaults and parsed switches. getSubstitutionTable loads a map from letters to replacement
 * characters. genPasswords then randomly swaps a share of the word's mappable letters, separately
 * for each requested password. Main saves the console input mode first, switches modes around
 * printing and waiting for a key, and restores the saved mode as its last step; results go to the
 * console and, with the return switch, also to the clipboard.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace wordpass {

    static class App {

        public const int STD_INPUT_HANDLE = -10;
        /// <summary>
        /// Mode values passed to SetConsoleMode for the standard input handle: the off value is set
        /// before anything is printed, and the on value only while waiting for the closing key
        /// press.
        /// </summary>
        private const int iQuickModeOn = 231;
        private const int iQuickModeOff = 167;

        /// <summary>
        /// Keys of the dictionary built by getArguments; Main reads every one of them back, so each
        /// must be added with a default there.
        /// </summary>
        private const string sWordArgName = "word";
        private const string sNumberArgName = "number";
        private const string sComplexityArgName = "complexity";
        private const string sPathArgName = "path";
        private const string sReturnArgName = "return";
        private const string sIndexArgName = "index";
        private const string sSeparatorArgName = "separator";
        private const string sHelpArgName = "help";
        private const string sErrorArgName = "error";

    #region "DLL Import"
        [DllImport("kernel32", EntryPoint = "GetStdHandle", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetStdHandle(int nStdHandle);

        [DllImport("kernel32", EntryPoint = "GetConsoleMode", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int GetConsoleMode(int hConsoleHandle, ref int lpMode);

        [DllImport("kernel32", EntryPoint = "SetConsoleMode", SetLastError = true, ExactSpelling = true, CharSet = CharSet.Ansi)]
        public static extern int SetConsoleMode(int hConsoleHandle, int dwMode);
    #endregion

        /// <summary>
        /// Console input mode captured at start so Main can put it back when it finishes.
        /// </summary>
        private static int iCurMode = 0;
        /// <summary>
        /// Shared cryptographic generator used by getRandomIndex for both position and substitute
        /// picks.
        /// </summary>
        private static readonly RandomNumberGenerator oRandom = RandomNumberGenerator.Create();

        /// <summary>
        /// Clipboard.SetText needs a single-threaded apartment, which this attribute gives the main
        /// thread.
        /// </summary>
        [STAThread]
        public static void Main() {
            // Read before any mode change; Main restores this value at its end, whichever branch
            // ran.
            iCurMode = getConsoleOptions();

            Dictionary<char, char[]> dSubstitutionTable = null;
            ArrayList aPasswords = null;
            Dictionary<string, object> dArguments = getArguments();

            string sWord = Conversions.ToString(dArguments[sWordArgName]);
            int iNumber = Conversions.ToInteger(dArguments[sNumberArgName]);
            int iComplexity = Conversions.ToInteger(dArguments[sComplexityArgName]);
            string sPath = Conversions.ToString(dArguments[sPathArgName]);
            bool bReturn = Conversions.ToBoolean(dArguments[sReturnArgName]);
            int iIndex = Conversions.ToInteger(dArguments[sIndexArgName]);
            string sSeparator = Conversions.ToString(dArguments[sSeparatorArgName]);

            // An unknown switch sets both error and help, so the syntax error message prints
            // directly above the help text.
            if (Conversions.ToBoolean(dArguments[sErrorArgName])) {
                showError();
            }

            if (Conversions.ToBoolean(dArguments[sHelpArgName])) {
                setConsoleOptions(iQuickModeOff);
                showInfo();
                showHelp();
            } else if (sWord != null) {
                dSubstitutionTable = getSubstitutionTable(sPath);
                // Lowercasing happens before any table lookup, so only lowercase keys in the table
                // can match letters of the word.
                sWord = sWord.ToLower();
                aPasswords = genPasswords(sWord, iNumber, iComplexity, dSubstitutionTable);
                setConsoleOptions(iQuickModeOff);
                showPasswords(aPasswords);

                if (bReturn) {
                    string sClipboardText = null;
                    // The index is 1-based and already capped at the password count by
                    // getArguments. With -r:2 only the second password is copied; with a bare -r
                    // (index 0) all passwords are joined by the separator.
                    if (iIndex > 0) {
                        sClipboardText = Conversions.ToString(aPasswords[iIndex - 1]);
                    } else {
                        sClipboardText = Strings.Join(aPasswords.ToArray(), sSeparator);
                    }
                    Clipboard.SetText(sClipboardText);
                } else {
                    // Without the return switch the program waits for one key press, not echoed,
                    // before restoring the mode.
                    setConsoleOptions(iQuickModeOn);
                    Console.ReadKey(true);
                }
            }

            setConsoleOptions(iCurMode);
        }

        /// <summary>
        /// Starts from defaults of 10 passwords, 50 percent complexity, a single-space separator
        /// and the built-in table. Each command-line argument then overrides these in order, so a
        /// repeated switch keeps its last value.
        /// </summary>
        private static Dictionary<string, object> getArguments() {
            Dictionary<string, object> dArguments = new Dictionary<string, object>();
            dArguments.Add(sWordArgName, null);
            dArguments.Add(sNumberArgName, 10);
            dArguments.Add(sComplexityArgName, 50);
            dArguments.Add(sPathArgName, null);
            dArguments.Add(sReturnArgName, false);
            dArguments.Add(sIndexArgName, 0);
            dArguments.Add(sSeparatorArgName, " ");
            dArguments.Add(sHelpArgName, false);
            dArguments.Add(sErrorArgName, false);

            ReadOnlyCollection<string> cArgs = My.MyProject.Application.CommandLineArgs;

            if (cArgs.Count > 0) {
                foreach (string sArgument in cArgs) {
                    // Arguments starting with a slash or a hyphen are switches; any other argument
                    // becomes the word, and the last such argument wins. Like with text comparison
                    // makes switch names case-insensitive.
                    if (LikeOperator.LikeString(sArgument.First().ToString(), "[/-]", CompareMethod.Text)) {
                        string sName = null;
                        string sValue = null;

                        // Splitting at the first colon keeps later colons in the value, so -s::
                        // gives the separator ':'. An empty value after the colon stays null.
                        if (sArgument.Contains(":")) {
                            string[] aParts = sArgument.Split(":".ToCharArray(), 2);
                            sName = aParts[0];
                            if (aParts[1] != "") {
                                sValue = aParts[1];
                            }
                        } else {
                            sName = sArgument;
                        }

                        if (LikeOperator.LikeString(sName, "[/-]w", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]word", CompareMethod.Text)) {
                            dArguments[sWordArgName] = sValue;
                        } else if (LikeOperator.LikeString(sName, "[/-]c", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]complexity", CompareMethod.Text)) {
                            // Missing or non-numeric values are ignored, leaving the default in
                            // place.
                            if (sValue != null && Versioned.IsNumeric(sValue)) {
                                dArguments[sComplexityArgName] = Conversions.ToInteger(sValue);
                            }
                        } else if (LikeOperator.LikeString(sName, "[/-]n", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]number", CompareMethod.Text)) {
                            if (sValue != null && Versioned.IsNumeric(sValue)) {
                                dArguments[sNumberArgName] = Conversions.ToInteger(sValue);
                            }
                        } else if (LikeOperator.LikeString(sName, "[/-]r", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]return", CompareMethod.Text)) {
                            // The switch alone enables copying; a numeric value also selects which
                            // password is copied.
                            dArguments[sReturnArgName] = true;
                            if (sValue != null && Versioned.IsNumeric(sValue)) {
                                dArguments[sIndexArgName] = sValue;
                            }
                        } else if (LikeOperator.LikeString(sName, "[/-]s", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]separator", CompareMethod.Text)) {
                            if (sValue != null) {
                                // A numeric value is read as a character code, e.g. -s:44 gives
                                // ','.
                                if (Versioned.IsNumeric(sValue)) {
                                    dArguments[sSeparatorArgName] = Strings.Chr(Conversions.ToInteger(sValue));
                                } else {
                                    dArguments[sSeparatorArgName] = sValue;
                                }
                            }
                        } else if (LikeOperator.LikeString(sName, "[/-]t", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]table", CompareMethod.Text)) {
                            // The path is stored even if no such file exists; getSubstitutionTable
                            // then falls back to the built-in table.
                            dArguments[sPathArgName] = sValue;
                        } else if (LikeOperator.LikeString(sName, "[/-][?]", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]h", CompareMethod.Text) || LikeOperator.LikeString(sName, "[/-]help", CompareMethod.Text)) {
                            dArguments[sHelpArgName] = true;
                        } else {
                            dArguments[sErrorArgName] = true;
                            dArguments[sHelpArgName] = true;
                        }
                    } else {
                        dArguments[sWordArgName] = sArgument;
                    }
                }
            }

            // The prompt appears only when no word was given and help is not requested; an empty
            // reply leaves the word null.
            if (!Conversions.ToBoolean(dArguments[sHelpArgName]) && dArguments[sWordArgName] == null) {
                Console.Write("enter word: ");
                string sInput = Console.ReadLine();
                if (!string.IsNullOrEmpty(sInput)) {
                    dArguments[sWordArgName] = sInput;
                }
            }

            // Caps the index at the password count so Main's 1-based lookup stays inside the list,
            // e.g. -n:5 -r:9 copies the fifth password.
            if (Operators.ConditionalCompareObjectGreater(dArguments[sIndexArgName], dArguments[sNumberArgName], true)) {
                dArguments[sIndexArgName] = dArguments[sNumberArgName];
            }

            return dArguments;
        }

        /// <summary>
        /// Each password starts from the word and replaces floor(length × complexity / 100)
        /// distinct positions whose letters are table keys, or all such positions if there are
        /// fewer. For an 8-letter word at complexity 50 that is 4 positions; complexity 0 or below
        /// changes nothing. Each chosen letter gets a random pick from its substitute list, and
        /// passwords are drawn independently, so duplicates can occur.
        /// </summary>
        private static ArrayList genPasswords(string sWord, int iNumber, int iComplexity, Dictionary<char, char[]> dSubstitutionTable) {
            ArrayList aPasswords = new ArrayList();
            int iLength = sWord.Length;
            int iReplaceCount = (int)Conversion.Int(iLength * iComplexity / 100d);
            char[] aWord = sWord.ToCharArray();

            for (int i = 1; i <= iNumber; i++) {
                string sPassword = null;
                char[] aPassword = sWord.ToCharArray();

                // Positions of letters the table can replace; rebuilt for every password because
                // picking removes entries from the list.
                ArrayList aCandidates = new ArrayList();
                for (int k = 0; k <= iLength - 1; k++) {
                    if (dSubstitutionTable.ContainsKey(aWord[k])) {
                        aCandidates.Add(k);
                    }
                }

                ArrayList aChosen = new ArrayList();
                // Up to iReplaceCount positions are chosen, and never more than the number of
                // letters the table covers. Removing each pick keeps positions from repeating.
                for (int l = 0; l < iReplaceCount && aCandidates.Count > 0; l++) {
                    int iPick = getRandomIndex(aCandidates.Count);
                    aChosen.Add(aCandidates[iPick]);
                    aCandidates.RemoveAt(iPick);
                }

                for (int p = 0; p <= aChosen.Count - 1; p++) {
                    int iPosition = Conversions.ToInteger(aChosen[p]);
                    char[] aSubstitutes = dSubstitutionTable[aWord[iPosition]];
                    aPassword[iPosition] = aSubstitutes[getRandomIndex(aSubstitutes.Length)];
                }

                foreach (char c in aPassword) {
                    sPassword += c.ToString();
                }

                aPasswords.Add(sPassword);
            }

            return aPasswords;
        }

        /// <summary>
        /// Reads four random bytes as an unsigned integer and takes it modulo iCount, giving 0 to
        /// iCount - 1; a zero or negative count returns 0 without drawing.
        /// </summary>
        private static int getRandomIndex(int iCount) {
            if (iCount <= 0) {
                return 0;
            }
            byte[] aBytes = new byte[4];
            oRandom.GetBytes(aBytes);
            return (int)(BitConverter.ToUInt32(aBytes, 0) % (uint)iCount);
        }

        private static void showPasswords(ArrayList aPasswords) {
            foreach (string sPassword in aPasswords) {
                Console.WriteLine(sPassword);
            }
        }

        /// <summary>
        /// The syntax error and help texts come from the project's embedded resources.
        /// </summary>
        private static void showError() {
            Console.WriteLine(My.Resources.Resources.syntaxError);
            Console.WriteLine();
        }

        private static void showInfo() {
            Microsoft.VisualBasic.ApplicationServices.AssemblyInfo oInfo = My.MyProject.Application.Info;
            Console.WriteLine(oInfo.ProductName + " v" + oInfo.Version.ToString());
            Console.WriteLine(oInfo.Copyright);
            Console.WriteLine(oInfo.CompanyName);
            Console.WriteLine();
            Console.WriteLine(oInfo.Description);
            Console.WriteLine();
        }

        private static void showHelp() {
            Console.Write(My.Resources.Resources.helpMessage);
            Console.WriteLine();
        }

        /// <summary>
        /// Reads the current mode of the standard input handle so Main can restore it later.
        /// </summary>
        private static int getConsoleOptions() {
            int hInput = GetStdHandle(STD_INPUT_HANDLE);
            int iMode = 0;
            GetConsoleMode(hInput, ref iMode);
            return iMode;
        }

        /// <summary>
        /// Returns true when SetConsoleMode returns nonzero; the callers in Main ignore the result.
        /// </summary>
        private static bool setConsoleOptions(int iMode) {
            int hInput = GetStdHandle(STD_INPUT_HANDLE);
            return SetConsoleMode(hInput, iMode) != 0;
        }

        /// <summary>
        /// Each line has the form 'key,substitutes'. A one-character key is used as is, and a
        /// longer key is parsed as a character code; the characters of the second field become that
        /// key's replacement list, and any further fields are ignored. A null or nonexistent path
        /// loads the embedded table, since File.Exists returns false for null. A repeated key makes
        /// Dictionary.Add throw, and so does a line without a comma once the second field is read.
        /// </summary>
        private static Dictionary<char, char[]> getSubstitutionTable(string sPath = null) {
            Dictionary<char, char[]> dTable = new Dictionary<char, char[]>();
            TextReader oReader = null;

            if (!File.Exists(sPath)) {
                sPath = null;
            }

            if (sPath == null) {
                oReader = new StringReader(My.Resources.Resources.substitutionTable);
            } else {
                oReader = new StreamReader(sPath);
            }

            string sLine = null;
            string[] aFields = null;

            // The using block disposes the reader after the last line, closing the file when one
            // was opened.
            using (oReader)
            while (true) {
                sLine = oReader.ReadLine();
                if (sLine == null) {
                    break;
                }

                aFields = sLine.Split(new char[] { ',' });
                if (aFields[0].Length == 1) {
                    dTable.Add(Conversions.ToChar(aFields[0]), Conversions.ToCharArrayRankOne(aFields[1]));
                } else {
                    dTable.Add(Strings.Chr(Conversions.ToInteger(aFields[0])), Conversions.ToCharArrayRankOne(aFields[1]));
                }
            }

            return dTable;
        }
    }
}
