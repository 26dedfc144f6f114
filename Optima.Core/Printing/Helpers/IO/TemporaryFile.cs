/*
 * Wraps a file path, which by default is a random name in the system temp directory, and reads
 * that file into memory. Dispose deletes the file. The constructor does not create the file; a
 * caller writes to Filepath before reading it.
 */
using System;
using System.IO;
using System.Threading.Tasks;

namespace Optima.Printing.Helpers.IO
{
    public class TemporaryFile : IDisposable
    {
        public TemporaryFile()
        {
            Filepath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
        }

        public TemporaryFile(string filepath)
        {
            Filepath = filepath;
         }
        public string Filepath { get; }
        /// <summary>
        /// The returned stream's Position is left at the end after the copy, so callers must rewind
        /// it before reading. The async variant rewinds it.
        /// </summary>
        public MemoryStream ToMemoryStream()
        {
            var ms = new MemoryStream();

            using (FileStream file = new FileStream(Filepath, FileMode.Open, FileAccess.Read))
            {
                file.Seek(0, SeekOrigin.Begin);
                file.CopyTo(ms, 81920);
            }

            return ms;
        }

        public async Task<MemoryStream> ToMemoryStreamAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            var memoryStream = new MemoryStream();
            using (FileStream fileStream = new FileStream(Filepath, FileMode.Open, FileAccess.Read))
            {
                fileStream.Seek(0, SeekOrigin.Begin);
                await fileStream.CopyToAsync(memoryStream, 81920, cancellationToken);
            }
            // Rewound so the caller can read from the start at once.
            memoryStream.Position = 0;
            return memoryStream;
        }

        public void Dispose()
        {
            // File.Delete does not throw when the file is already gone, so disposing twice is
            // harmless.
            File.Delete(Filepath);
        }

    }
}
