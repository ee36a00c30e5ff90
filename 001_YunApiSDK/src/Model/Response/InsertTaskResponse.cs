/*
 * Data payload returned by the five single-task insert methods: one task ID.
 */
namespace YunApiSDK.Model.Response
{
    public class InsertTaskResponse
    {
        public int TaskID { get; set; }
    }
}
