/*
 * Posts an empty form to the share-directory endpoint; the inherited no-op CheckParams never
 * rejects it.
 */
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class GetShareDirInfoRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/GetShareDirInfo";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>();
        }
    }
}
