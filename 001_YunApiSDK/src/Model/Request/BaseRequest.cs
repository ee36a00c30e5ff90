/*
 * Template for every API request. Action is the endpoint path. BuildContent runs CheckParams
 * before BuildRequestContent, so a subclass's validation throws before any form body is built; the
 * default check accepts anything.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace YunApiSDK.Model.Request
{
    public abstract class BaseRequest
    {
        public abstract string Action{ get; }
        protected abstract Dictionary<string,string> BuildRequestContent();
        public virtual HttpContent BuildContent()
        {
            CheckParams();
            return new FormUrlEncodedContent(BuildRequestContent()) { Headers = { ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded") } };
        }
        protected virtual void CheckParams()
        { }
    }
}
