/*
 * Task result shapes. BaseTaskResponse holds status, error fields, output locations, and FTP and
 * share logins. QueryTaskResponse adds three URL strings and is the payload of QueryTaskAsync;
 * QueryTaskDetailResponse extends it again, while QueryMultiTaskResponse extends the base
 * directly. ErrorType is int?, whereas Status and OutFilePathType default to 0.
 */
namespace YunApiSDK.Model.Response
{
    public class BaseTaskResponse
    {
        public int Status { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorDetail { get; set; }
        public string OutputFiles { get; set; }
        public string OutputNdsFiles { get; set; }
        public int OutFilePathType { get; set; }
        public string Ftp { get; set; }
        public string FtpUserName { get; set; }
        public string FtpPassword { get; set; }
        public string Share { get; set; }
        public string ShareUserName { get; set; }
        public string SharePassword { get; set; }
        public int? ErrorType { get; set; }
        public string OutputLightData { get; set; }
    }
    public class QueryTaskResponse:BaseTaskResponse
    {
        public string PreviewURL { get; set; }
        public string JsonURL { get; set; }
        public string ImgURL { get; set; }
    }
}
