/*
 * Sends API calls over a shared HttpClient. The base class builds each POST or PUT request, lets
 * ProcessHttpHeader add headers to that request, and returns the reply body as text. The generic
 * class turns POST replies into Result<T> or straight into T, using camel-case JSON.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using System.Threading.Tasks;
using YunApiSDK.Common;

namespace YunApiSDK.Command
{
    public class YunApiCommand
    {
        protected readonly HttpClient httpClient;

        /// <summary>
        /// Adds the signature headers to each request itself, so a shared HttpClient's default
        /// headers are never changed while another call is using them.
        /// </summary>
        public Action<HttpRequestHeaders> ProcessHttpHeader { get; set; }

        public YunApiCommand(HttpClient httpClient)
        {
            this.httpClient = httpClient;
        }

        protected async Task<string> ExecutePostAsync(string router, HttpContent httpContent)
        {
            return await SendAsync(HttpMethod.Post, router, httpContent);
        }

        protected async Task<string> ExecutePutAsync(string router, HttpContent httpContent)
        {
            return await SendAsync(HttpMethod.Put, router, httpContent);
        }

        private async Task<string> SendAsync(HttpMethod method, string router, HttpContent httpContent)
        {
            // The router is the request URI; a relative one resolves against the client's
            // BaseAddress.
            var httpRequest = new HttpRequestMessage(method, router) { Content = httpContent };
            // A null hook sends the request with no extra headers.
            ProcessHttpHeader?.Invoke(httpRequest.Headers);
            var apiResp = await httpClient.SendAsync(httpRequest);
            // A failed status throws here, so callers never parse an error body.
            apiResp.EnsureSuccessStatusCode();
            return await apiResp.Content.ReadAsStringAsync();
        }
    }

    public class YunApiCommand<T> : YunApiCommand
    {
        public YunApiCommand(HttpClient httpClient)
            : base(httpClient)
        {

        }

        protected async Task<Result<T>> ExecutePostAsync(string router, HttpContent httpContent)
        {
            // This must call base: without it, the call would reach this method again and recurse.
            var content = await base.ExecutePostAsync(router, httpContent);
            // 赋值到结果当中
            var options = new JsonSerializerOptions()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase
            };
            // The converter moves a string data value into the status message.
            options.Converters.Add(new ResultConverter<T>());
            return JsonSerializer.Deserialize<Result<T>>(content, options);
        }

        protected async Task<T> ExecutePost2Async(string router, HttpContent httpContent)
        {
            var content = await base.ExecutePostAsync(router, httpContent);
            var options = new JsonSerializerOptions()
            {
                PropertyNamingPolicy = JsonNamingPolicy.CamelCase
            };
            // The whole body maps onto T, with no status wrapper.
            return JsonSerializer.Deserialize<T>(content, options);
        }

        protected async Task<string> ExecutePutAsync(string router, HttpContent httpContent)
        {
            return await base.ExecutePutAsync(router, httpContent);
        }
    }
}
