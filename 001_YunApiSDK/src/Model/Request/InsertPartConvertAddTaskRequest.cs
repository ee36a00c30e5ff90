/*
 * Same form and source check as InsertTaskRequest, sent to a different endpoint.
 */
namespace YunApiSDK.Model.Request
{
    public class InsertPartConvertAddTaskRequest : InsertTaskRequest
    {
         public override string Action => "/nds_requests/Common/InsertPartConvertAddTask";
    }
}
