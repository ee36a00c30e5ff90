/*
 * Data payload of GetPresignedUploadUrlAsync: an upload URL and an InputNdsFile string.
 */
namespace YunApiSDK.Model.Response
{
    public class GetPresignedUrlResponse
    {
        public string Url { get; set; }
        public string InputNdsFile { get; set; }
    }
}
