/*
 * Same form fields and source check as InsertTaskRequest, sent to the batch endpoint.
 */
namespace YunApiSDK.Model.Request
{
    public class BatchInsertTaskRequest : InsertTaskRequest
    {
         public override string Action => "/nds_requests/Common/BatchInsertTask";
    }
}
