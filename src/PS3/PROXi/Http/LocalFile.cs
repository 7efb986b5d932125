using System;
using System.IO;

namespace PS3.PROXi.Http
{
    /// <summary>
    /// A local file sent to the client in place of the requested url.
    /// </summary>
    public sealed class LocalFile
    {
        private FileStream fileStream;
        private DateTime lastModified;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="path">Path of the file, opened for reading.</param>
        public LocalFile(string path)
        {
            lastModified = File.GetLastWriteTime(path);
            fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }

        public FileStream FileStream
        {
            get { return fileStream; }
        }

        public long Filesize
        {
            get { return fileStream.Length; }
        }

        public DateTime LastModified
        {
            get { return lastModified; }
        }
    }
}
