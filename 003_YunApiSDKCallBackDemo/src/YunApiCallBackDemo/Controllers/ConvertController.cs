/*
 * Receives conversion-task callbacks over HTTP POST and acknowledges each with status 200, without
 * reading or checking the request.
 */
using Microsoft.AspNetCore.Mvc;
using YunApiSDKCallBackDemo.Common;
using YunApiSDKCallBackDemo.Model;

namespace YunApiCallBackDemo.Controllers
{
    [ApiController]
    [Route("callback/[controller]/[action]")]
    public class ConvertController : ControllerBase
    {
        /// <summary>
        /// The query-string values bind into request, but the body ignores them.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> ConvertCallback([FromQuery] CallbackRequest request)
        {
            //返回结果
            return Ok("返回值为200 或者 success");
        }
    }
}
