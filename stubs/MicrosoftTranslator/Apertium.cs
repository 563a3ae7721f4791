// Stand-in part shared by the Microsoft Translator and Translations.com stand-ins: machine
// translation through Debian's apertium (package apertium-eng-spa gives the eng-spa and spa-eng pairs).
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace CMS.Stubs
{
    /// <summary>
    /// Runs Debian's command-line tools (apertium, espeak-ng).
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// Runs the program with the input on stdin; returns its exit code and stdout.
        /// </summary>
        public static int Run(string program, string arguments, string input, out string output)
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            using (var process = Process.Start(info))
            {
                var stdin = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false));
                stdin.Write(input ?? "");
                stdin.Close();
                var error = process.StandardError.ReadToEndAsync();
                output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    Console.Error.WriteLine(program + ": " + error.Result.Trim());
                }
                return process.ExitCode;
            }
        }


        /// <summary>
        /// Translates plain text between the languages (ISO 639-1 codes or culture names such as "en"
        /// or "es-ES"); null when apertium has no such pair.
        /// </summary>
        public static string Translate(string text, string from, string to)
        {
            string mode = ThreeLetter(from) + "-" + ThreeLetter(to);
            string output;
            if (Run("apertium", "-u -f txt " + mode, text, out output) != 0)
            {
                return null;
            }
            return output.TrimEnd('\n');
        }


        /// <summary>
        /// ISO 639-2 code of the language of the culture name, "" when unknown.
        /// </summary>
        private static string ThreeLetter(string language)
        {
            try
            {
                return CultureInfo.GetCultureInfo((language ?? "").Trim()).ThreeLetterISOLanguageName;
            }
            catch (ArgumentException)
            {
                return "";
            }
        }
    }
}
