// Stand-in for the conversion server (a CAD cloud conversion service), which can't be had here.
// It serves the Actions of YunApiSDK's requests and the upload and download URLs that it hands
// out, checks the signature, keeps tasks in memory and calls back each task's ReturnURL. It
// renders nothing: a converted file is a copy of the uploaded input.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.WebUtilities;

namespace YunApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        /// <summary>
        /// Builds the stand-in; the address comes from Urls in appsettings.json or --urls.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddHttpClient();
            var app = builder.Build();
            var server = new ConvertServer(app.Configuration, app.Services.GetRequiredService<IHttpClientFactory>(), app.Logger);
            app.MapPost("/nds_requests/Common/{action}", server.HandleAsync);
            app.MapPut("/nds_upload/{key}", server.UploadAsync);
            app.MapGet("/nds_download/{taskID:int}/{name}", server.Download);
            return app;
        }
    }

    /// <summary>
    /// One conversion task: its outputs by name, and their download URLs in order.
    /// </summary>
    public class ConvertTask
    {
        public int TaskID { get; set; }
        public int Status { get; set; } = 3;
        public string InputFileName { get; set; } = "";
        public int InputFileSize { get; set; }
        public int TaskType { get; set; }
        public string ConvertPercent { get; set; } = "100";
        [JsonIgnore]
        public Dictionary<string, byte[]> Outputs { get; } = new Dictionary<string, byte[]>();
        [JsonIgnore]
        public List<string> Urls { get; } = new List<string>();
        public string OutputFiles => string.Join(";", Urls);
        public string OutputNdsFiles => string.Join(";", Urls.Select(u => Convert.ToBase64String(Encoding.UTF8.GetBytes(u))));
        public string? PreviewURL => Urls.FirstOrDefault();
    }

    public class ConvertServer
    {
        private readonly IConfiguration configuration;
        private readonly IHttpClientFactory httpClientFactory;
        private readonly ILogger logger;
        private readonly Dictionary<string, (string Name, byte[] Bytes)> uploads = new Dictionary<string, (string, byte[])>();
        private readonly Dictionary<int, ConvertTask> tasks = new Dictionary<int, ConvertTask>();
        private readonly Dictionary<int, List<ConvertTask>> batches = new Dictionary<int, List<ConvertTask>>();
        private int lastTaskID;
        private int lastBatchNO;

        public ConvertServer(IConfiguration configuration, IHttpClientFactory httpClientFactory, ILogger logger)
        {
            this.configuration = configuration;
            this.httpClientFactory = httpClientFactory;
            this.logger = logger;
        }

        private string PartnerID => configuration["PartnerID"] ?? "";
        private string SecretKey => configuration["SecretKey"] ?? "";

        public async Task<IResult> HandleAsync(string action, HttpRequest request)
        {
            var form = await request.ReadFormAsync();
            string partnerID = request.Headers["partnerID"].ToString();
            string expected = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(partnerID + SecretKey + request.Headers["timeStampData"])));
            if (partnerID != PartnerID || request.Headers["shaKeyData"].ToString() != expected)
                return Refuse(401, "签名验证失败");

            string baseUrl = $"{request.Scheme}://{request.Host}";
            var created = new List<ConvertTask>();
            IResult result;
            lock (tasks)
            {
                result = Handle(action, form, baseUrl, created);
            }
            string returnURL = form["returnURL"].ToString();
            if (returnURL.Length > 0)
            {
                foreach (var task in created)
                    _ = CallBackAsync(task, returnURL);
            }
            return result;
        }

        private IResult Handle(string action, IFormCollection form, string baseUrl, List<ConvertTask> created)
        {
            switch (action)
            {
                case "GetPresignedUploadUrl":
                    string fileName = form["fileName"].ToString();
                    if (fileName.Length == 0) return Refuse(400, "fileName不能为空");
                    string key = Guid.NewGuid().ToString("N");
                    uploads[key] = (fileName, Array.Empty<byte>());
                    return Ok(new { Url = $"{baseUrl}/nds_upload/{key}", InputNdsFile = key });
                case "InsertTask":
                case "InsertPartConvertAddTask":
                case "InsertPartConvertUpdateTask":
                case "InsertHtmlConvertTask":
                case "InsertConvertFormatTask":
                case "BatchInsertTask":
                    var inputs = Inputs(form);
                    if (inputs.Count == 0) return Refuse(400, "inputFiles、inputURL、inputNdsFile 必须有一个不为空");
                    string? ext = action == "InsertHtmlConvertTask" ? "html" : action == "InsertConvertFormatTask" ? form["outputExt"].ToString() : null;
                    int taskType = form["inputNdsFile"].ToString().Length > 0 ? 3 : 1;
                    if (action != "BatchInsertTask")
                    {
                        created.Add(NewTask(inputs, ext, taskType, baseUrl));
                        return Ok(new { created[0].TaskID });
                    }
                    created.AddRange(inputs.Select(input => NewTask(new List<(string, byte[])> { input }, ext, taskType, baseUrl)));
                    batches[++lastBatchNO] = created.ToList();
                    return Ok(new { BatchNO = lastBatchNO });
                case "QueryBatchTask":
                    if (!batches.TryGetValue(ParseInt(form["batchNO"]), out var batch)) return Refuse(404, "批次不存在");
                    return Ok(new
                    {
                        Status = 3,
                        ChildList = batch.Select(t => new { TaskId = t.TaskID, t.Status, FilePath = t.InputFileName, t.OutputFiles, t.OutputNdsFiles })
                    });
                case "QueryTask":
                case "QueryTaskDetail":
                case "QueryTaskModelInfo":
                case "QueryTaskModelFeatures":
                    if (!tasks.TryGetValue(ParseInt(form["taskID"]), out var task)) return Refuse(404, "任务不存在");
                    if (action == "QueryTaskModelInfo")
                        return Ok(task.Urls.Select(u => new { ModelInfoURL = u, PmiInfoURL = u, PropertyInfoURL = u }));
                    if (action == "QueryTaskModelFeatures")
                        return Ok(new { task.Status, ModelFeaturesUrl = task.PreviewURL });
                    return Ok(task);
                case "QueryMultiTask":
                case "RemoveTask":
                    var ids = form["taskList"].ToString().Split(',', ';', StringSplitOptions.RemoveEmptyEntries).Select(ParseInt).ToList();
                    if (ids.Count == 0 || ids.Any(id => !tasks.ContainsKey(id))) return Refuse(404, "任务不存在");
                    if (action == "QueryMultiTask")
                        return Ok(ids.Select(id => tasks[id]).ToList());
                    ids.ForEach(id => tasks.Remove(id));
                    return Ok(null);
                case "GetFtpInfo":
                case "GetShareDirInfo":
                    return Ok(configuration.GetSection(action).GetChildren().ToDictionary(c => c.Key, c => c.Value));
                default:
                    return Refuse(404, "未知的接口" + action);
            }
        }

        /// <summary>
        /// The inputs of a task: an uploaded key stands for its file, anything else for a file
        /// that was not uploaded here.
        /// </summary>
        private List<(string Name, byte[] Bytes)> Inputs(IFormCollection form)
        {
            return new[] { form["inputNdsFile"].ToString(), form["inputURL"].ToString() }
                .Concat(form["inputFiles"].ToString().Split(';'))
                .Where(input => input.Length > 0)
                .Select(input => uploads.TryGetValue(input, out var upload) ? upload
                    : (Path.GetFileName(Uri.TryCreate(input, UriKind.Absolute, out var uri) ? uri.LocalPath : input), Array.Empty<byte>()))
                .ToList();
        }

        private ConvertTask NewTask(List<(string Name, byte[] Bytes)> inputs, string? ext, int taskType, string baseUrl)
        {
            var task = new ConvertTask()
            {
                TaskID = ++lastTaskID,
                InputFileName = string.Join(";", inputs.Select(i => i.Name)),
                InputFileSize = inputs.Sum(i => i.Bytes.Length),
                TaskType = taskType
            };
            foreach (var (name, bytes) in inputs)
            {
                string outputName = ext == null ? name : Path.ChangeExtension(name, ext);
                task.Outputs[outputName] = bytes;
                task.Urls.Add($"{baseUrl}/nds_download/{task.TaskID}/{Uri.EscapeDataString(outputName)}");
            }
            tasks[task.TaskID] = task;
            return task;
        }

        public async Task<IResult> UploadAsync(string key, HttpRequest request)
        {
            using var body = new MemoryStream();
            await request.Body.CopyToAsync(body);
            lock (tasks)
            {
                if (!uploads.TryGetValue(key, out var upload)) return Results.NotFound();
                uploads[key] = (upload.Name, body.ToArray());
            }
            return Results.Text(Convert.ToHexString(MD5.HashData(body.ToArray())).ToLowerInvariant());
        }

        public IResult Download(int taskID, string name)
        {
            lock (tasks)
            {
                return tasks.TryGetValue(taskID, out var task) && task.Outputs.TryGetValue(name, out var bytes)
                    ? Results.File(bytes, "application/octet-stream", name)
                    : Results.NotFound();
            }
        }

        /// <summary>
        /// Posts the finished task to its ReturnURL once; a callback that fails is logged and dropped.
        /// </summary>
        private async Task CallBackAsync(ConvertTask task, string returnURL)
        {
            string timeStamp = DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
            string url = QueryHelpers.AddQueryString(returnURL, new Dictionary<string, string?>()
            {
                { "TaskID", task.TaskID.ToString() },
                { "Status", task.Status.ToString() },
                { "ReturnType", "0" },
                { "OutputFiles", task.OutputFiles },
                { "ApiKeyData", PartnerID },
                { "TimeStampData", timeStamp },
                { "ShaKeyData", Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(PartnerID + SecretKey + timeStamp))) }
            });
            try
            {
                (await httpClientFactory.CreateClient().PostAsync(url, null)).EnsureSuccessStatusCode();
            }
            catch (Exception e)
            {
                logger.LogWarning("回调 {Url} 失败: {Message}", returnURL, e.Message);
            }
        }

        private static int ParseInt(string? value)
        {
            return int.TryParse(value, out int number) ? number : 0;
        }

        private static IResult Ok(object? data)
        {
            return Results.Json(new { status = new { code = 200, msg = "success" }, data });
        }

        private static IResult Refuse(int code, string reason)
        {
            return Results.Json(new { status = new { code, msg = "" }, data = reason });
        }
    }
}
