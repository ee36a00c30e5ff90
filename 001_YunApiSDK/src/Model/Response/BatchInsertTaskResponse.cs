/*
 * Data payload of a batch insert: the number that QueryBatchTaskRequest takes as BatchNO.
 */
namespace YunApiSDK.Model.Response
{
    public class BatchInsertTaskResponse
    {
        public int BatchNO { get; set; }
    }
}
