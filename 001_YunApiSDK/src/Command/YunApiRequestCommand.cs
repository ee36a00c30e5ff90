/*
 * Posts one request to the endpoint named by its Action, with the body it builds, and returns the
 * reply as Result<T> or as bare T.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using YunApiSDK.Common;
using YunApiSDK.Model.Request;

namespace YunApiSDK.Command
{
    public class YunApiRequestCommand<T> : YunApiCommand<T>
    {
        readonly BaseRequest request;

        public YunApiRequestCommand(HttpClient httpClient, BaseRequest request)
            : base(httpClient)
        {
            this.request = request;
        }

        public async Task<Result<T>> ExecuteAsync()
        {
            return await ExecutePostAsync(request.Action, request.BuildContent());
        }

        public async Task<T> Execute2Async()
        {
            // Use this when the reply body is T itself, with no status wrapper.
            return await ExecutePost2Async(request.Action, request.BuildContent());
        }
    }
}
