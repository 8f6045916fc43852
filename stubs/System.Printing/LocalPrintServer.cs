// Stand-in for the Windows print system, which Mono and this machine lack (see README).
// Printers are the sub-folders of one spool folder: the PRINT_SPOOL environment variable names
// it, else "printers" beside the program. The default printer is the first by name.
using System.IO;
using System.Linq;

namespace System.Printing
{
    public class LocalPrintServer
    {
        private static string SpoolFolder
        {
            get
            {
                string spool = Environment.GetEnvironmentVariable("PRINT_SPOOL");
                return string.IsNullOrEmpty(spool) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printers") : spool;
            }
        }

        private static PrintQueue[] LocalQueues()
        {
            if (!Directory.Exists(SpoolFolder))
            {
                return new PrintQueue[0];
            }
            return Directory.GetDirectories(SpoolFolder)
                .OrderBy(folder => Path.GetFileName(folder), StringComparer.Ordinal)
                .Select(folder => new PrintQueue(folder))
                .ToArray();
        }

        public static PrintQueue GetDefaultPrintQueue()
        {
            PrintQueue first = LocalQueues().FirstOrDefault();
            if (first == null)
            {
                throw new InvalidOperationException("No printer in spool folder " + SpoolFolder);
            }
            return first;
        }

        /// <summary>
        /// Every printer here is a local folder, so only Local lists them; Connections adds none.
        /// </summary>
        public PrintQueueCollection GetPrintQueues(EnumeratedPrintQueueTypes[] enumerationFlag)
        {
            return new PrintQueueCollection(enumerationFlag.Contains(EnumeratedPrintQueueTypes.Local) ? LocalQueues() : new PrintQueue[0]);
        }
    }

    public enum EnumeratedPrintQueueTypes
    {
        Local,
        Connections,
    }
}
