using System.Security.Cryptography;
using System.Text;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using YunApiSDK.Common;
using YunApiSDK.Model.Request;

namespace YunApiSDK.Tests
{
    /// <summary>
    /// The library's jobs, through a real YunApiClient against the stand-in server.
    /// </summary>
    public class YunApiClientTests : IClassFixture<StandInServer>, IDisposable
    {
        private readonly StandInServer server;
        private readonly YunApiClient client;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets an empty temporary folder
        /// of its own.
        /// </summary>
        private readonly string folder = Directory.CreateTempSubdirectory().FullName;

        public YunApiClientTests(StandInServer server)
        {
            this.server = server;
            client = server.Client();
        }

        public void Dispose()
        {
            client.Dispose();
            // Deleted recursively, taking any downloaded files with it.
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Several semicolon-separated names give one task with one output per name, not one task
        /// per name.
        /// </summary>
        private async Task<int> InsertAsync(string inputFiles)
        {
            return (await client.InsertTaskAsync(new InsertTaskRequest() { InputFiles = inputFiles })).Data.TaskID;
        }

        [Fact]
        public async Task UploadedFileIsConvertedQueriedAndDownloaded()
        {
            var presigned = (await client.GetPresignedUploadUrlAsync(new GetPresignedUrlRequest() { FileName = "part.dwg" })).Data;
            string path = Path.Combine(folder, "upload.dwg");
            // The local file's name differs from the presigned name on purpose: the task must take
            // its input name from the presigned request, not from the uploaded path.
            File.WriteAllText(path, "drawing");

            string md5 = await client.UploadFileByNdsFileUrlAsync(presigned.Url, path);
            int taskID = (await client.InsertTaskAsync(new InsertTaskRequest() { InputNdsFile = presigned.InputNdsFile })).Data.TaskID;
            var task = (await client.QueryTaskAsync(new QueryTaskRequest() { TaskID = taskID })).Data;
            var detail = (await client.QueryTaskDetailAsync(new QueryTaskDetailRequest() { TaskID = taskID })).Data;
            File.Delete(path);

            Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("drawing"))), md5, ignoreCase: true);
            Assert.Equal(3, task.Status);
            Assert.Equal(("part.dwg", 7), (detail.InputFileName, detail.InputFileSize));
            // OutputNdsFiles is each output URL in Base64, joined by semicolons; the saved file
            // takes the output name.
            Assert.True(await client.DownloadNdsDataAsync(task.OutputNdsFiles, folder));
            Assert.Equal("drawing", File.ReadAllText(Path.Combine(folder, "part.dwg")));
        }

        [Fact]
        public async Task UploadFromStreamLeavesTheCallersStreamOpen()
        {
            var presigned = (await client.GetPresignedUploadUrlAsync(new GetPresignedUrlRequest() { FileName = "model.stp" })).Data;
            using var stream = new MemoryStream(Encoding.UTF8.GetBytes("model"));

            string md5 = await client.UploadFileByNdsFileUrlAsync(presigned.Url, stream);

            Assert.Equal(Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("model"))), md5, ignoreCase: true);
            // A disposed MemoryStream reports CanRead false, so this shows the upload did not
            // dispose the caller's stream.
            Assert.True(stream.CanRead);
        }

        [Fact]
        public async Task BatchHasOneChildTaskPerFile()
        {
            int batchNO = (await client.BatchInsertTaskAsync(new BatchInsertTaskRequest() { InputFiles = "a.dwg;b.dwg" })).Data.BatchNO;
            var batch = (await client.QueryBatchTaskAsync(new QueryBatchTaskRequest() { BatchNO = batchNO })).Data;

            Assert.Equal(new[] { "a.dwg", "b.dwg" }, batch.ChildList.Select(c => c.FilePath));
            // Without an extension change, each output keeps its input name, e.g. child 12 for
            // a.dwg ends in /12/a.dwg.
            Assert.All(batch.ChildList, c => Assert.EndsWith($"/{c.TaskId}/{c.FilePath}", c.OutputFiles));
        }

        [Fact]
        public async Task PartConvertTasksAreCreated()
        {
            var add = await client.InsertPartConvertAddTaskAsync(new InsertPartConvertAddTaskRequest() { InputURL = "http://127.0.0.1/a.dwg" });
            var update = await client.InsertPartConvertUpdateTaskAsync(new InsertPartConvertUpdateTaskRequest() { InputURL = "http://127.0.0.1/a.dwg" });

            Assert.True(add.Data.TaskID > 0);
            // The two calls are awaited in turn and tests never run in parallel, so no other task
            // can take an id between them.
            Assert.Equal(add.Data.TaskID + 1, update.Data.TaskID);
        }

        [Fact]
        public async Task HtmlTaskOutputsHtml()
        {
            int taskID = (await client.InsertHtmlConvertTaskAsync(new InsertHtmlConvertTaskRequest() { InputFiles = "a.dwg" })).Data.TaskID;

            // The HTML task swaps the input's extension, so a.dwg becomes a.html.
            Assert.EndsWith("/a.html", (await client.QueryTaskAsync(new QueryTaskRequest() { TaskID = taskID })).Data.OutputFiles);
        }

        [Fact]
        public async Task FormatTaskOutputsTheNamedExtension()
        {
            int taskID = (await client.InsertConvertFormatTaskAsync(new InsertConvertFormatTaskRequest() { InputFiles = "doc.docx", OutputExt = "pdf" })).Data.TaskID;

            // OutputExt replaces the extension, so doc.docx becomes doc.pdf.
            Assert.EndsWith("/doc.pdf", (await client.QueryTaskAsync(new QueryTaskRequest() { TaskID = taskID })).Data.OutputFiles);
        }

        [Fact]
        public async Task MultiTaskQueryReadsTheArrayData()
        {
            int first = await InsertAsync("a.dwg");
            int second = await InsertAsync("b.dwg");

            var tasks = (await client.QueryMultiTaskAsync(new QueryMultiTaskRequest() { TaskList = $"{first},{second}" })).Data;

            // The tasks come back in the order the list named them.
            Assert.Equal(new[] { first, second }, tasks.Select(t => t.TaskID));
        }

        [Fact]
        public async Task ModelInfoHasOneEntryAnOutput()
        {
            int taskID = await InsertAsync("a.dwg;b.dwg");

            var models = (await client.QueryTaskModelInfoAsync(new QueryTaskModelInfoRequest() { TaskID = taskID })).Data;

            // One entry per output URL, in input order, so the second belongs to b.dwg.
            Assert.Equal(2, models.Count);
            Assert.EndsWith("/b.dwg", models[1].ModelInfoURL);
        }

        [Fact]
        public async Task ModelFeaturesPointAtTheOutput()
        {
            int taskID = await InsertAsync("a.dwg");

            var features = (await client.QueryTaskModelFeaturesAsync(new QueryTaskModelFeaturesRequest() { TaskID = taskID })).Data;

            // The features URL is the task's first output URL.
            Assert.EndsWith($"/{taskID}/a.dwg", features.ModelFeaturesUrl);
        }

        [Fact]
        public async Task RemovedTaskIsRefusedWithItsReason()
        {
            int taskID = await InsertAsync("a.dwg");

            var removed = await client.RemoveTaskAsync(new RemoveTaskRequest() { TaskList = taskID.ToString() });
            var query = await client.QueryTaskAsync(new QueryTaskRequest() { TaskID = taskID });

            Assert.Equal(200, removed.Status.Code);
            Assert.Null(query.Data);
            Assert.Equal((404, "任务不存在"), (query.Status.Code, query.Status.Msg));
        }

        [Fact]
        public async Task WrongSecretKeyIsRefusedWithItsReason()
        {
            using var wrongKey = server.Client("WRONG_KEY");

            var result = await wrongKey.GetFtpInfoAsync();

            Assert.Null(result.Data);
            Assert.Equal((401, "签名验证失败"), (result.Status.Code, result.Status.Msg));
        }

        [Fact]
        public async Task CallsAtTheSameTimeOnOneClientAreEachSigned()
        {
            var results = await Task.WhenAll(Enumerable.Range(0, 1000).Select(i => Task.Run(() => client.GetFtpInfoAsync())));

            Assert.All(results, r => Assert.Equal(200, r.Status.Code));
        }

        [Fact]
        public async Task ShareDirInfoThroughAClientGivenAnHttpClient()
        {
            using var httpClient = new HttpClient();
            using var given = new YunApiClient(httpClient, StandInServer.PartnerID, StandInServer.SecretKey, server.Url);

            var share = (await given.GetShareDirInfoAsync()).Data;

            Assert.Equal(("shareuser", "sharepass"), (share.UserName, share.Password));
        }

        [Fact]
        public async Task AddYunApiClientBindsTheConfiguration()
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>()
            {
                { "PartnerID", StandInServer.PartnerID },
                { "SecretKey", StandInServer.SecretKey },
                { "ApiServer", server.Url }
            }).Build();
            // AddYunApiClient is expected to read the PartnerID, SecretKey and ApiServer keys and
            // register a YunApiClient the provider can resolve.
            using var provider = new ServiceCollection().AddYunApiClient(configuration).BuildServiceProvider();

            var ftp = (await provider.GetRequiredService<YunApiClient>().GetFtpInfoAsync()).Data;

            Assert.Equal(("ftpuser", "ftppass"), (ftp.FtpUserName, ftp.FtpPassword));
        }

        [Fact]
        public async Task DownloadRefusesANameOutsideItsFolder()
        {
            int taskID = await InsertAsync("a.dwg");
            string ndsFile = (await client.QueryTaskAsync(new QueryTaskRequest() { TaskID = taskID })).Data.OutputNdsFiles;

            // The third argument names the saved file. A name that climbs out of the target folder
            // must throw before anything is written, as the next assertion checks.
            await Assert.ThrowsAsync<ArgumentException>(() => client.DownloadNdsDataAsync(ndsFile, folder, "../a.dwg"));
            Assert.False(File.Exists(Path.Combine(folder, "..", "a.dwg")));
        }

        [Fact]
        public void RequestsCheckTheirParameters()
        {
            Assert.Throws<ArgumentException>(() => new GetPresignedUrlRequest().BuildContent());
            Assert.Throws<ArgumentException>(() => new InsertTaskRequest().BuildContent());
            // A missing value is refused with ArgumentException or ArgumentNullException depending
            // on the request type. A default TaskID or BatchNO counts as missing.
            Assert.Throws<ArgumentNullException>(() => new InsertHtmlConvertTaskRequest().BuildContent());
            Assert.Throws<ArgumentNullException>(() => new InsertConvertFormatTaskRequest().BuildContent());
            Assert.Throws<ArgumentException>(() => new QueryTaskRequest().BuildContent());
            Assert.Throws<ArgumentException>(() => new QueryTaskModelFeaturesRequest().BuildContent());
            Assert.Throws<ArgumentException>(() => new QueryBatchTaskRequest().BuildContent());
            Assert.Throws<ArgumentNullException>(() => new QueryMultiTaskRequest().BuildContent());
            Assert.Throws<ArgumentNullException>(() => new RemoveTaskRequest().BuildContent());
            Assert.NotNull(new InsertTaskRequest() { InputURL = "http://127.0.0.1/a.dwg" }.BuildContent());
        }

        [Fact]
        public void ExtensionsDigestAndEncrypt()
        {
            using var des = DES.Create();
            des.Key = des.IV = Encoding.ASCII.GetBytes("CHANGEME");
            byte[] encrypted = Convert.FromHexString(Extensions.EIPEncrypt("转换"));

            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Extensions.SHA256Encrypt("abc"));
            // The 16-character MD5 is characters 9 to 24 of the full digest
            // 900150983cd24fb0d6963f7d28e17f72 seen in the callback tests.
            Assert.Equal("3cd24fb0d6963f7d", Extensions.Md5("abc"));
            // EIPEncrypt is expected to give hex of DES-CBC ciphertext of the UTF-8 text, with the
            // key also used as the IV, so decrypting restores it.
            Assert.Equal("转换", Encoding.UTF8.GetString(des.DecryptCbc(encrypted, des.IV)));
            Assert.Equal("", Extensions.EIPEncrypt(""));
            // The argument is read as local time: at UTC+8 it shows 08:00:10, and subtracting the
            // offset leaves 10 seconds after the epoch.
            Assert.Equal(10, Extensions.DateTimeToUnixTimestamp(new DateTime(1970, 1, 1, 0, 0, 10) + TimeZoneInfo.Local.BaseUtcOffset));
        }
    }
}
