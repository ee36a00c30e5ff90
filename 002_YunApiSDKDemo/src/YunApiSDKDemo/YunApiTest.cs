using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using YunApiSDK;
using YunApiSDK.Model.ConvertAPI.Request;
using YunApiSDK.Model.ConvertAPI.Response;
using YunApiSDK.Model.FileUploadAPI.Request;
using YunApiSDK.Model.FileUploadAPI.Response;
using YunApiSDK.Model.QueryAPI.Request;
using YunApiSDK.Model.QueryAPI.Response;

namespace YunApiSDKDemo
{
    public partial class YunApiTest
    {
        /// <summary>
        /// This stores the created task id in taskid, which QueryTaskAsync reads later, so Test has
        /// to run first on the same instance.
        /// </summary>
        public async Task Test(YunApiClient yunapiClient, string callbackUrl)
        {
            Console.WriteLine("PartnerId:" + yunapiClient.config.PartnerId);
            Console.WriteLine("ServerAddress:" + yunapiClient.config.ServerAddress);
            Console.WriteLine("CallbackURL:" + yunapiClient.config.CallbackURL);

            //1.调用转换与文件上传接口
            string filePath = $"test.zip";
            // The upload request is built only to print its URL and is never executed.
            var uploadRequest = new UploadTaskRequest(yunapiClient.config)
            {
                FileType = new List<string>() { Path.GetFileName(filePath) },
                Encoding = 1,
            };
            Console.WriteLine($"-----------------------------------------------------");
            Console.WriteLine($"文件上传URL：" + uploadRequest.FileTaskUploadURL);
            Console.WriteLine();

            //调用转换接口，主要用于指定转换之后的文件类型，转换方式，压缩级别等参数,返回成功的时候会返回OSS文件地址
            var ConvertTaskRequest = new ConvertTaskRequest(yunapiClient.config)
            {
                FileName = "doc.docx",
                FileType = "pdf",
            };
            Console.WriteLine($"-----------------------------------------------------");
            Console.WriteLine($"任务创建URL：" + ConvertTaskRequest.TaskCreateURL);

            // response.Data is null when the call fails or the body can't be deserialised.
            var response = await yunapiClient.Client.ExecuteAsync<ConvertTaskResult>(ConvertTaskRequest);
            ConvertTaskResult result = response.Data;
            //返回ServerAddress,TaskId,State,OSSUrl,Code等属性
            if (result != null)
            {
                taskid = result.TaskId;
                Console.WriteLine("Task create success,taskId:" + result.TaskId);
                Console.WriteLine($"State corresponds to Constant: {result.StateDesc}");
            }
            else
            {
                // result is always null at this point, so both fields print empty.
                Console.WriteLine("ErrorCode:" + result?.Code + "--" + "ErrorMsg:" + result?.Msg);
                return;
            }
        }

        public async Task QueryTaskAsync(YunApiClient yunapiClient)
        {
            //2.任务处理结果查询接口
            //调用查询接口，获取转换是否成功，以及成功之后文件访问的链接
            QueryRequest request = new QueryRequest(yunapiClient.config, taskid);

            var response = await yunapiClient.Client.ExecuteAsync<QueryResult>(request);
            QueryResult queryResult = response.Data;
            //返回ServerAddress,TaskId,State,OSSUrl,Code等属性
            if (queryResult != null)
            {
                Console.WriteLine($"OSSUrl:{queryResult.OSSUrl}");
                Console.WriteLine($"State corresponds to Constant: {queryResult.StateDesc}");
            }
            // This blocks until Enter is pressed, so each demo waits for input.
            Console.ReadLine();
        }
    }
}
