/*
 * Posts an empty form to the FTP info endpoint; the inherited no-op CheckParams accepts it every
 * time.
 */
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class GetFtpInfoRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/GetFtpInfo";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>();
        }
    }
}
