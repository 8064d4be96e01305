using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace GarlaVik
{
    static class ProcessUtility
    {
        /// <summary>
        /// Ends the process and every process it started, and theirs. The children are found
        /// before the process ends, so that none is missed once they lose their parent.
        /// </summary>
        public static void KillTree(int processId)
        {
            List<int> children = new List<int>();
            foreach (Process process in Process.GetProcesses())
            {
                if (ParentId(process.Id) == processId)
                {
                    children.Add(process.Id);
                }
            }
            Process.GetProcessById(processId).Kill();
            foreach (int child in children)
            {
                try
                {
                    KillTree(child);
                }
                catch (ArgumentException)
                {
                    // It ended meanwhile.
                }
            }
        }

        /// <summary>
        /// Opens a file with the program its type is associated with: through the shell on
        /// Windows, through xdg-open elsewhere (Mono's shell execute only starts programs).
        /// </summary>
        public static void Open(string file)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Process.Start("xdg-open", "\"" + file + "\"");
            }
            else
            {
                Process.Start(file);
            }
        }

        /// <summary>
        /// The id of the process that started this one: the field after the state in /proc/id/stat
        /// ("id (name) state parent …"); -1 where it can't be read.
        /// </summary>
        private static int ParentId(int processId)
        {
            try
            {
                string stat = File.ReadAllText("/proc/" + processId + "/stat");
                return Convert.ToInt32(stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[1]);
            }
            catch (IOException)
            {
                return -1;
            }
        }
    }
}
