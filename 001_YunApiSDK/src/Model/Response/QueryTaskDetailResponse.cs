/*
 * Data payload of QueryTaskDetailAsync: everything in QueryTaskResponse plus input name, sizes,
 * timing and progress. The sizes are nullable ints; progress and triangle count are strings.
 */
namespace YunApiSDK.Model.Response
{
    public class QueryTaskDetailResponse:QueryTaskResponse
    {
        public string InputFileName { get; set; }
        public string ConvertTime { get; set; }
        public int? InputFileSize { get; set; }
        public int? OutputFileSize { get; set; }
        public string ConvertPercent { get; set; }
        public string TriangleNum { get; set; }
        public int TaskType { get; set; }
    }
}
