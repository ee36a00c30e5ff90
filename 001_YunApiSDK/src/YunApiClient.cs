/*
 * Exposes one async method per endpoint. Each request-object method builds a YunApiRequestCommand
 * from the request, an HttpClient and ProcessHttpHeader as header callback, then returns that
 * command's result. The HttpClient source is fixed at construction: either one client, built here
 * or passed in and reused, or a fresh IHttpClientFactory client on every call with BaseAddress set
 * from the stored server string. The only signing state is partnerID and secretKey.
 * DownloadNdsDataAsync sends its own signed GET and writes the body under a local folder.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using YunApiSDK.Common;
using YunApiSDK.Command;
using YunApiSDK.Model;
using YunApiSDK.Model.Request;
using YunApiSDK.Model.Response;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Configuration;

namespace YunApiSDK
{
    public class YunApiClient:IDisposable
    {
        private readonly IHttpClientFactory httpClientFactory;
        private readonly string partnerID;
        private readonly string secretKey;
        /// <summary>
        /// Raw server string for the factory path. It is parsed into a Uri on every GetHttpClient
        /// call, so a malformed value fails at the first request, not at construction.
        /// </summary>
        private readonly string apiUrl;

        /// <summary>
        /// Non-null after the first and fourth constructors; when set, GetHttpClient returns it and
        /// ignores the factory.
        /// </summary>
        private readonly HttpClient client;
        /// <summary>
        /// True only when the first constructor built the client, so Dispose never disposes a
        /// caller-supplied HttpClient.
        /// </summary>
        bool createClient = false;

        public YunApiClient(string partnerID, string secretKey, string apiServer)
        {
            this.partnerID = partnerID;
            this.secretKey = secretKey;

            // Null or whitespace is rejected here; any other string goes to new Uri, which throws
            // UriFormatException unless the value is an absolute URI.
            if (string.IsNullOrWhiteSpace(apiServer))
            {
                throw new ArgumentNullException("apiServer");
            }
            client = new HttpClient()
            {
                BaseAddress=new Uri(apiServer)
            };
            createClient = true;
        }

        public YunApiClient(IHttpClientFactory httpClientFactory,string partnerID, string secretKey, string apiServer)
        {
            if (string.IsNullOrWhiteSpace(apiServer))
            {
                throw new ArgumentNullException("apiServer");
            }
            this.httpClientFactory = httpClientFactory;
            this.partnerID = partnerID;
            this.secretKey = secretKey;
            apiUrl = apiServer;
        }

        /// <summary>
        /// Reads the bound YunApiConfig once; a missing ApiServer fails through the chained
        /// constructor's ArgumentNullException.
        /// </summary>
        public YunApiClient(IHttpClientFactory httpClientFactory, IOptionsSnapshot<YunApiConfig> config)
            :this(httpClientFactory, config.Value.PartnerID, config.Value.SecretKey, config.Value.ApiServer)
        { }

        public YunApiClient(HttpClient httpClient,string partnerID, string secretKey, string apiServer)
        {
            this.partnerID = partnerID;
            this.secretKey = secretKey;

            if (string.IsNullOrWhiteSpace(apiServer))
            {
                throw new ArgumentNullException("apiServer");
            }
            // This mutates the caller's client. HttpClient refuses BaseAddress changes once it has
            // sent a request, so the client passed in must still be unused.
            httpClient.BaseAddress = new Uri(apiServer);
            client= httpClient;
            
        }
        public async Task<Result<GetPresignedUrlResponse>> GetPresignedUploadUrlAsync(GetPresignedUrlRequest request)
        {
            return await CreateCommand<GetPresignedUrlResponse>(request).ExecuteAsync();
        }

        /// <summary>
        /// Uploads go through UploadFileByTempUrlCommand with the given URL instead of a request
        /// object, with the same signing callback attached.
        /// </summary>
        public async Task<string> UploadFileByNdsFileUrlAsync(string url, string filePath)
        {
            return await new UploadFileByTempUrlCommand(GetHttpClient(),url,filePath) { ProcessHttpHeader = ProcessHttpHeader }.ExecuteAsync();
        }

        public async Task<string> UploadFileByNdsFileUrlAsync(string url, Stream stream)
        {
            return await new UploadFileByTempUrlCommand(GetHttpClient(), url, stream) { ProcessHttpHeader = ProcessHttpHeader }.ExecuteAsync();
        }

         public async Task<Result<InsertTaskResponse>> InsertTaskAsync(InsertTaskRequest request)
        {
            return await CreateCommand<InsertTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<BatchInsertTaskResponse>> BatchInsertTaskAsync(BatchInsertTaskRequest request)
        {
            return await CreateCommand<BatchInsertTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<InsertTaskResponse>> InsertPartConvertAddTaskAsync(InsertPartConvertAddTaskRequest request)
        {
            return await CreateCommand<InsertTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<InsertTaskResponse>> InsertPartConvertUpdateTaskAsync(InsertPartConvertUpdateTaskRequest request)
        {
            return await CreateCommand<InsertTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<InsertTaskResponse>> InsertHtmlConvertTaskAsync(InsertHtmlConvertTaskRequest request)
        {
            return await CreateCommand<InsertTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<InsertTaskResponse>> InsertConvertFormatTaskAsync(InsertConvertFormatTaskRequest request)
        {
            return await CreateCommand<InsertTaskResponse>(request).ExecuteAsync();
        }

        /// <summary>
        /// Uses Execute2Async and the untyped Result, so Data arrives as object.
        /// </summary>
        public async Task<Result> RemoveTaskAsync(RemoveTaskRequest request)
        {
            return await CreateCommand<Result>(request).Execute2Async();
        }
        

        public async Task<Result<QueryTaskResponse>> QueryTaskAsync(QueryTaskRequest request)
        {
            return await CreateCommand<QueryTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<QueryTaskDetailResponse>> QueryTaskDetailAsync(QueryTaskDetailRequest request)
        {
            return await CreateCommand<QueryTaskDetailResponse>(request).ExecuteAsync();
        }

        public async Task<Result<System.Collections.Generic.List<ModelDataInfo>>> QueryTaskModelInfoAsync(QueryTaskModelInfoRequest request)
        {
            return await CreateCommand<System.Collections.Generic.List<ModelDataInfo>>(request).ExecuteAsync();
        }

        public async Task<Result<System.Collections.Generic.List<QueryMultiTaskResponse>>> QueryMultiTaskAsync(QueryMultiTaskRequest request)
        {
            return await CreateCommand<System.Collections.Generic.List<QueryMultiTaskResponse>>(request).ExecuteAsync();
        }

        public async Task<Result<QueryBatchTaskResponse>> QueryBatchTaskAsync(QueryBatchTaskRequest request)
        {
            return await CreateCommand<QueryBatchTaskResponse>(request).ExecuteAsync();
        }

        public async Task<Result<QueryTaskModelFeaturesResponse>> QueryTaskModelFeaturesAsync(QueryTaskModelFeaturesRequest request)
        {
            return await CreateCommand<QueryTaskModelFeaturesResponse>(request).ExecuteAsync();
        }

        public async Task<Result<GetShareDirInfoResponse>> GetShareDirInfoAsync()
        {
            return await CreateCommand<GetShareDirInfoResponse>(new GetShareDirInfoRequest()).ExecuteAsync();
        }

        public async Task<Result<GetFtpInfoResponse>> GetFtpInfoAsync()
        {
            return await CreateCommand<GetFtpInfoResponse>(new GetFtpInfoRequest()).ExecuteAsync();
        }

        /// <summary>
        /// Returns false only for a non-success HTTP status; Base64, URI, path and I/O failures all
        /// propagate, because the catch rethrows. fileUrl must be Base64 of a UTF-8 absolute URL.
        /// The saved name defaults to the last path segment: a URL path ending in /out/model.zip
        /// saves as model.zip.
        /// </summary>
        public async Task<bool> DownloadNdsDataAsync(string fileUrl,string localPath,string fileName=null)
        {
            try
            {
                byte[] bytes = Convert.FromBase64String(fileUrl);

                // An absolute URI overrides the client's BaseAddress, so the download host can
                // differ from the API server; a relative string throws UriFormatException.
                Uri uri = new Uri(Encoding.UTF8.GetString(bytes));
                string sourcefileName = Path.GetFileName(uri.LocalPath);

                var httpRequest = new HttpRequestMessage(HttpMethod.Get, uri);
                // The same partnerID, timestamp and signature headers as the API calls are added
                // to this GET.
                ProcessHttpHeader(httpRequest.Headers);
                using (var httpResponse = await GetHttpClient().SendAsync(httpRequest))
                {
                    if (!httpResponse.IsSuccessStatusCode) return false;
                    // A non-blank fileName replaces the URL's file name; in both cases
                    // CombineWithinFolder throws if the result lands outside localPath.
                    string destFilePath = CombineWithinFolder(localPath, string.IsNullOrWhiteSpace(fileName) ? sourcefileName : fileName);
                    // An existing file at the target is deleted first, so the download replaces
                    // it.
                    if (File.Exists(destFilePath))
                    {
                        File.Delete(destFilePath);
                    }
                    using (Stream fileStream = await httpResponse.Content.ReadAsStreamAsync())
                    {
                        using (FileStream outFileStream = File.Create(destFilePath))
                        {
                            await fileStream.CopyToAsync(outFileStream);
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                throw;
            }
           
        }

        /// <summary>
        /// Resolves name under folder and rejects any result outside it; an empty folder means the
        /// current directory and null throws. With folder C:\out, a.zip gives C:\out\a.zip.
        /// ..\a.zip resolves to C:\a.zip and throws. A rooted D:\a.zip replaces the base in
        /// Path.Combine and throws. . resolves to C:\out itself, lacks the trailing separator, and
        /// throws.
        /// </summary>
        private static string CombineWithinFolder(string folder, string name)
        {
            if (folder == null) throw new ArgumentNullException("localPath");
            string basePath = Path.GetFullPath(folder.Length == 0 ? "." : folder);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, name));
            // The trailing separator keeps sibling folders from matching: for base C:\out,
            // C:\outer\a.zip fails, and the case-insensitive compare lets C:\OUT\a.zip pass.
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new ArgumentException("文件名不合法", "fileName");
            return fullPath;
        }

        /// <summary>
        /// A new command for each call, bound to the current HttpClient and the signing callback.
        /// </summary>
        private YunApiRequestCommand<T> CreateCommand<T>(BaseRequest request)
        {
            return new YunApiRequestCommand<T>(GetHttpClient(), request) { ProcessHttpHeader = ProcessHttpHeader };
        }

        private HttpClient GetHttpClient()
        {
            if (client != null)
            {
                return client;
            }
            // Reached only when a factory constructor received a null factory, so that error
            // surfaces at the first request.
            if(httpClientFactory ==null)
                throw new ArgumentNullException("httpClientFactory");

            var httpClient = httpClientFactory.CreateClient();
            httpClient.BaseAddress = new Uri(apiUrl);
            return httpClient;
        }

        private void ProcessHttpHeader(HttpRequestHeaders headers)
        {
            // Signature example: partnerID p1, secretKey s and timestamp 1000 hash the string
            // p1s1000, sent as 64 uppercase hex digits.
            headers.Add("partnerID", partnerID);

            // The helper converts DateTime.Now to UTC, giving whole seconds since the Unix epoch
            // whatever the local zone. One clock read feeds both the header and the hash, so they
            // always match.
            string timeStampData = Extensions.DateTimeToUnixTimestamp(DateTime.Now).ToString();
            
            headers.Add("timeStampData", timeStampData);
            string shaKeyData = Extensions.SHA256Encrypt(partnerID + secretKey + timeStampData);
            headers.Add("shaKeyData", shaKeyData);
        }

        /// <summary>
        /// Factory-made and caller-supplied clients are left alone; only the self-built client is
        /// disposed.
        /// </summary>
        public void Dispose()
        {
            if (createClient)
                client?.Dispose();
        }
    }
}
