/*
 * Prints the settings in use and shows the request addresses of an upload-URL request and a
 * conversion request. Only the conversion request is sent, and the returned task ID is kept in a
 * field. QueryTaskAsync then queries that task and prints its output files and status, so Test
 * must run first on the same instance. The console waits for Enter at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using YunApiSDK;
using YunApiSDK.Model;
using YunApiSDK.Model.Request;
using YunApiSDK.Model.Response;

namespace YunApiSDKDemo
{
    public partial class YunApiTest
    {
        /// <summary>
        /// This field is shared between Test and QueryTaskAsync. It stays 0 if no task was created,
        /// and QueryTaskAsync then queries task 0.
        /// </summary>
        int taskid;

        public async Task Test(YunApiClient yunapiClient, YunApiConfig config, string callbackUrl)
        {
            Console.WriteLine("PartnerId:" + config.PartnerID);
            Console.WriteLine("ServerAddress:" + config.ApiServer);
            Console.WriteLine("CallbackURL:" + callbackUrl);

            //1.调用转换与文件上传接口
            string filePath = "test.zip";
            // This request is built only to print its Action, so no upload is sent and test.zip is
            // never opened.
            var uploadRequest = new GetPresignedUrlRequest()
            {
                FileName = Path.GetFileName(filePath),
            };
            Console.WriteLine("-----------------------------------------------------");
            Console.WriteLine("文件上传URL：" + uploadRequest.Action);
            Console.WriteLine();

            //调用转换接口，主要用于指定转换之后的文件类型，转换方式，压缩级别等参数,返回成功的时候会返回OSS文件地址
            var convertTaskRequest = new InsertConvertFormatTaskRequest()
            {
                InputFiles = "doc.docx",
                OutputExt = "pdf",
                ReturnURL = callbackUrl,
            };
            Console.WriteLine("-----------------------------------------------------");
            Console.WriteLine("任务创建URL：" + convertTaskRequest.Action);

            var response = await yunapiClient.InsertConvertFormatTaskAsync(convertTaskRequest);
            // A null Data is treated as failure: the status code and message are printed, and
            // taskid keeps its previous value.
            InsertTaskResponse result = response.Data;
            //返回ServerAddress,TaskId,State,OSSUrl,Code等属性
            if (result != null)
            {
                taskid = result.TaskID;
                Console.WriteLine("Task create success,taskId:" + result.TaskID);
                Console.WriteLine($"State corresponds to Constant: {response.Status?.Msg}");
            }
            else
            {
                Console.WriteLine("ErrorCode:" + response.Status?.Code + "--" + "ErrorMsg:" + response.Status?.Msg);
                return;
            }
        }

        public async Task QueryTaskAsync(YunApiClient yunapiClient)
        {
            //2.任务处理结果查询接口
            //调用查询接口，获取转换是否成功，以及成功之后文件访问的链接
            QueryTaskRequest request = new QueryTaskRequest() { TaskID = taskid };

            var response = await yunapiClient.QueryTaskAsync(request);
            QueryTaskResponse queryResult = response.Data;
            //返回ServerAddress,TaskId,State,OSSUrl,Code等属性
            if (queryResult != null)
            {
                Console.WriteLine($"OSSUrl:{queryResult.OutputFiles}");
                Console.WriteLine($"State corresponds to Constant: {queryResult.Status}");
            }
            // Blocks until Enter is pressed, so each demo in Main pauses after its query.
            Console.ReadLine();
        }
    }
}
