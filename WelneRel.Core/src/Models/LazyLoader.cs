using System;
using System.IO;
using System.IO.Compression;

namespace WelneRel.Core.Models
{
    /// <summary>
    /// Keeps the gzip-compressed definition so lazy elements can be parsed later from the same
    /// text. Every read starts again at the beginning of the stream.
    /// </summary>
    public class LazyLoader : IDisposable
    {
        private readonly object _lock = new object();
        private MemoryStream _stream;

        /// <summary>
        /// Takes ownership of the stream; a previous one is disposed.
        /// </summary>
        public void SetStream(MemoryStream stream)
        {
            lock (_lock)
            {
                if (_stream != null && _stream != stream)
                    _stream.Dispose();
                _stream = stream;
            }
        }

        public Element Load(Json.Options options)
        {
            lock (_lock)
            {
                return Json.ToElement(OpenReader(), options);
            }
        }

        /// <summary>
        /// Reads the children that Load skipped for a lazy element.
        /// </summary>
        public void LoadLazyElement(Element element)
        {
            lock (_lock)
            {
                Json.LoadLazyElement(element, OpenReader());
            }
        }

        /// <summary>
        /// The reader leaves the memory stream open; disposing the reader only closes the gzip layer.
        /// </summary>
        private TextReader OpenReader()
        {
            _stream.Seek(0, SeekOrigin.Begin);
            return new StreamReader(new GZipStream(_stream, CompressionMode.Decompress, leaveOpen: true));
        }

        public void Dispose()
        {
            lock (_lock)
            {
                _stream?.Dispose();
                _stream = null;
            }
        }
    }
}
