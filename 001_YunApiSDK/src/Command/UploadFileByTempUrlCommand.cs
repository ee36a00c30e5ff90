using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using YunApiSDK.Common;

namespace YunApiSDK.Command
{
    /// <summary>
    /// 通过临时URL上传文件指令对象
    /// </summary>
    public class UploadFileByTempUrlCommand : YunApiCommand<string>
    {
        readonly string filePath;

        readonly Stream stream;

        readonly string url;

        /// <summary>
        /// 通过文件路径创建临时上传URL对象
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="filePath"></param>
        public UploadFileByTempUrlCommand(HttpClient httpClient, string filePath)
            : base(httpClient)
        {
            this.filePath = filePath;
        }

        /// <summary>
        /// 通过文件路径创建临时上传URL对象
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="filePath"></param>
        /// <param name="url"></param>
        public UploadFileByTempUrlCommand(HttpClient httpClient, string url, string filePath)
            : this(httpClient, filePath)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            this.url = url;
        }

        /// <summary>
        /// 通过文件流创建临时上传URL对象
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="stream"></param>
        public UploadFileByTempUrlCommand(HttpClient httpClient, Stream stream)
            : base(httpClient)
        {
            this.stream = stream;
        }

        /// <summary>
        /// 通过文件流创建临时上传URL对象
        /// </summary>
        /// <param name="httpClient"></param>
        /// <param name="stream"></param>
        /// <param name="url"></param>
        public UploadFileByTempUrlCommand(HttpClient httpClient, string url, Stream stream)
            : this(httpClient, stream)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ArgumentNullException(nameof(url));
            }

            this.url = url;
        }

        /// <summary>
        /// 执行指令
        /// </summary>
        /// <returns></returns>
        public async Task<string> ExecuteAsync()
        {
            // A stream opened here from a path belongs to this command. A stream passed in by the
            // caller stays the caller's to close.
            Stream fileStream = GetStream();
            var fileStreamContent = new StreamContent(fileStream);
            try
            {
                // With the one-argument constructors the url field is null, so the PUT goes to the
                // client's base address.
                return await ExecutePutAsync(url, fileStreamContent);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Only the file stream opened by GetStream is disposed here, with the StreamContent
                // that wraps it. This check on filePath must match the branch GetStream takes.
                if (!string.IsNullOrWhiteSpace(filePath))
                {
                    fileStream.Dispose();
                    fileStreamContent.Dispose();
                }
            }
        }

        private Stream GetStream()
        {
            // A file path takes precedence over a stream. A blank path falls through to the
            // stream.
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                return File.OpenRead(filePath);
            }

            if (stream != null)
            {
                return stream;
            }

            // Neither a path nor a stream was given, so there is nothing to upload.
            throw new ArgumentNullException(nameof(stream));
        }
    }
}
