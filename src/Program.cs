/*
 * Copies an embedded zip resource into a new temporary folder, extracts it there, and runs the
 * extracted installer if it is present, waiting until it exits. The installer gets this program's
 * own folder as -exePath, followed by the received command-line arguments, with any argument
 * containing spaces re-quoted. The temporary folder is deleted in the finally block, whether or
 * not these steps succeed.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text.RegularExpressions;
using IB8SetupAutoExtract.Properties;

namespace IB8SetupAutoExtract
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            var runningPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            var tempPath = GetTemporaryDirectory();
            try
            {
                var zipPath = Path.Combine(tempPath, "IB8Setup.zip");
                var installerPath = Path.Combine(tempPath, "IB8Inst.exe");
                var zipData = Resources.IB8Setup;
                // CreateNew throws if the file already exists, but the folder was just created and
                // starts empty.
                var fileStream = new FileStream(zipPath, FileMode.CreateNew);
                fileStream.Write(zipData, 0, zipData.Length);
                fileStream.Close();
                // Extracts into the same folder as the zip, so the installer is looked for at the
                // archive's root.
                ZipFile.ExtractToDirectory(zipPath, tempPath);

                // If the installer is absent, nothing runs, and the folder is still deleted.
                if (File.Exists(installerPath))
                {
                    string arguments = $"-exePath=\"{EscapeTrailingBackslashes(runningPath)}\" ";
                    for (int i = 0; i < args.Length; i++)
                    {
                        if (args[i].Contains(" "))
                        {
                            if (args[i].Contains("=") && (args[i].StartsWith("-") || args[i].StartsWith("/")))
                            {
                                var splitter = args[i].Split(new char[] { '=' }, 2);
                                // Rebuilds a spaced -key=value switch as -key="value", the form of
                                // -exePath: for -dir=C:\My Files this emits -dir="C:\My Files" so the
                                // key and its value reach the installer as one argument.
                                arguments += $"{splitter[0]}=\"{EscapeTrailingBackslashes(splitter[1])}\" ";
                            }
                            else
                            {
                                // A spaced argument that is not a -key=value or /key=value switch
                                // is quoted whole, so C:\My Dir\ becomes "C:\My Dir\\".
                                arguments += $"\"{EscapeTrailingBackslashes(args[i])}\" ";
                            }
                        }
                        else
                        {
                            // Arguments without spaces are passed through as received, each
                            // followed by a separating space.
                            arguments += $"{args[i]} ";
                        }
                    }
                    using (Process process = new Process())
                    {
                        process.StartInfo.UseShellExecute = false;
                        process.StartInfo.FileName = installerPath;
                        process.StartInfo.CreateNoWindow = false;
                        process.StartInfo.Arguments = arguments;

                        if (process.Start())
                        {
                            // Waiting keeps the extracted files in place until the installer
                            // exits, since the finally block deletes them.
                            process.WaitForExit();
                        }
                    }
                }
            }
            finally
            {
                Directory.Delete(tempPath, true);
            }
        }

        // Doubles the backslashes that end a value about to be closed by a quote, so they do not
        // escape that quote.
        private static string EscapeTrailingBackslashes(string value)
        {
            // $0 is the matched run of trailing backslashes, so a value ending in two backslashes
            // ends in four.
            return Regex.Replace(value, @"\\+$", "$0$0");
        }

        private static string GetTemporaryDirectory()
        {
            // Builds a random name under the user's temp path, and calls itself again until the
            // name is unused.
            string tempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (Directory.Exists(tempDirectory))
            {
                return GetTemporaryDirectory();
            }
            Directory.CreateDirectory(tempDirectory);
            return tempDirectory;
        }
    }
}
