/*
 * Updates an installed application: it takes a source folder, a target folder, a program to
 * restart and the id of a running process. It waits for that process to exit, then recursively
 * copies every file and subfolder from source into target, overwriting existing files but skipping
 * any file named like this updater. Finally it starts the restart program if one was given.
 * Progress and failures are appended with timestamps to a log file.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace SYSALIN.Toolkit.ProcessUpdate
{
    class Program
    {
        public static string SelfName
        {
            get
            {
                return "SYSALIN.Updater.ProcessUpdate.exe";
            }
        }
        public static string LogFile
        {
            get
            {
                return "ProcessUpdate.Log.txt";
            }
        }
        private static void Log(string message)
        {
            // The log path is relative, so the file lands in the current working directory.
            File.AppendAllText(LogFile, "[" + System.DateTime.Now.ToString() + "]" + message + System.Environment.NewLine);
        }

        static void Main(string[] args)
        {
            try
            {
                if(args.Length != 4)
                {
                    Log("Args number not equal 4, will return");
                    return;
                }
                // Replacing '$' with a space lets a path with spaces arrive as a single argument,
                // so "C:\My$App" becomes "C:\My App".
                string sourceFolder = args[0].ToString().Replace('$', ' ');
                string targetFolder = args[1].ToString().Replace('$', ' ');
                string reStartProcessFileName = args[2].ToString().Replace('$', ' ');
                // A non-numeric id makes int.Parse throw, and the outer catch logs it before
                // anything is copied.
                int id = int.Parse(args[3].ToString());

                try
                {
                    // Waits until the running application exits so its files are no longer locked.
                    // If it has already exited, GetProcessById throws, the failure is logged, and
                    // the copy goes ahead anyway.
                    // WaitForExit returns at once under Mono for a process that Mono did not start.
                    Process process = Process.GetProcessById(id);
                    while (!process.HasExited) System.Threading.Thread.Sleep(100);
                }
                catch (Exception ex)
                {
                    Log(string.Format("Process.GetProcessById([{0}]).WaitForExit() failed with [{1}] but updating still move on", id, ex.Message));
                }

                Log("Help : source directory is : " + sourceFolder);
                Log("Help : target directory is : " + targetFolder);
   
                Copy(sourceFolder, targetFolder);

                // An empty or blank value, including a lone "$" turned into a space, skips the
                // restart.
                if(!string.IsNullOrWhiteSpace(reStartProcessFileName)){
                    Log("Help : will restart such file : " + reStartProcessFileName);
                    Process.Start(reStartProcessFileName);
                }
            }
            catch(Exception ex)
            {
                Log(ex.Message);
            }
        }

        public static void Copy(string sourceDirectory, string targetDirectory)
        {
            DirectoryInfo diSource = new DirectoryInfo(sourceDirectory);
            DirectoryInfo diTarget = new DirectoryInfo(targetDirectory);
            CopyAll(diSource, diTarget);
        }

        public static void CopyAll(DirectoryInfo source, DirectoryInfo target)
        {
            if (Directory.Exists(target.FullName) == false)
            {
                Directory.CreateDirectory(target.FullName);
            }

            foreach (FileInfo fi in source.GetFiles())
            {
                // Matching on the exact file name keeps the updater's own executable in the source
                // from being copied over the target.
                if (fi.Name == SelfName)
                {
                    continue;
                }
                Console.WriteLine(@"Copying {0}\{1}", target.FullName, fi.Name);
                // Passing true overwrites target files that already exist.
                fi.CopyTo(Path.Combine(target.ToString(), fi.Name), true);
            }

            foreach (DirectoryInfo diSourceSubDir in source.GetDirectories())
            {
                // CreateSubdirectory also returns a folder that already exists, so reruns merge
                // into the existing tree.
                DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(diSourceSubDir.Name);
                CopyAll(diSourceSubDir, nextTargetSubDir);
            }
        }

        private static void ClearDirectory(string direcotry)
        {
            string[] filenames = Directory.GetFiles(direcotry);
            foreach (string filename in filenames)
            {
                // Contains tests the full path, so any path with the updater's name anywhere in it
                // is kept.
                if (filename.Contains(SelfName))
                {
                    continue;
                }
                File.Delete(filename);
            }

            string[] subDirs = Directory.GetDirectories(direcotry);
            foreach (string subdir in subDirs)
            {
                ClearDirectory(subdir);
                // This is a non-recursive delete, so it throws if a kept updater file is still in
                // the subfolder.
                Directory.Delete(subdir);
            }
        }
    }
}
