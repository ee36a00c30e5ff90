/*
 * List element of QueryMultiTaskAsync: the BaseTaskResponse fields plus the TaskID they belong to.
 */
namespace YunApiSDK.Model.Response
{
    public class QueryMultiTaskResponse:BaseTaskResponse
    {
        public int TaskID { get; set; }
    }
}
