// Stand-in for the Windows print system (see README): a printer is a folder, a job a file in it.
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Printing
{
    public class PrintQueue
    {
        private readonly string folder;

        internal PrintQueue(string folder)
        {
            this.folder = folder;
        }

        public string FullName
        {
            get { return Path.GetFileName(folder); }
        }

        /// <summary>
        /// Spools the document: copies it into this printer's folder under the job name and
        /// returns the job file's path. fastCopy is accepted for the caller's sake; the copy is
        /// always whole.
        /// </summary>
        public string AddJob(string jobName, string documentPath, bool fastCopy)
        {
            string jobPath = Path.Combine(folder, string.Format("{0}_{1:N}{2}", jobName, Guid.NewGuid(), Path.GetExtension(documentPath)));
            File.Copy(documentPath, jobPath);
            return jobPath;
        }
    }

    public class PrintQueueCollection : IEnumerable<PrintQueue>
    {
        private readonly IList<PrintQueue> queues;

        internal PrintQueueCollection(IList<PrintQueue> queues)
        {
            this.queues = queues;
        }

        public IEnumerator<PrintQueue> GetEnumerator()
        {
            return queues.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
