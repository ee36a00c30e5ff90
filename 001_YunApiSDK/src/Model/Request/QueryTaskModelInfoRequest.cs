/*
 * Same taskID form and below-1 rejection as QueryTaskRequest, sent to a different endpoint.
 */
namespace YunApiSDK.Model.Request
{
    public class QueryTaskModelInfoRequest : QueryTaskRequest
    {
        public override string Action => "/nds_requests/Common/QueryTaskModelInfo";
    }
}
