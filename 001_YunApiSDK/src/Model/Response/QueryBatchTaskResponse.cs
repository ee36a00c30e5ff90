/*
 * Data payload of QueryBatchTaskAsync: batch-level status, error fields and FTP login, with
 * ChildList holding SubBatchTaskResponse entries. Each child carries its own TaskId, status, error
 * and output fields. These are close to BaseTaskResponse but have no share credentials. ErrorType
 * is int? at both levels, so it can be null, while Status defaults to 0.
 */
using System.Collections.Generic;

namespace YunApiSDK.Model.Response
{
    public class QueryBatchTaskResponse
    {
        public int Status { get; set; }
        public string ErrorDescription { get; set; }
        public string ErrorDetail { get; set; }
        public int? ErrorType { get; set; }
        public string Ftp { get; set; }
        public string FtpUserName { get; set; }
        public string FtpPassword { get; set; }
        public List<SubBatchTaskResponse> ChildList { get; set; }
    }

    public class SubBatchTaskResponse
    {
        public int Status { get; set; }
        public int TaskId { get; set; }
        public string ErrorDescription { get; set; }
        public string FilePath { get; set; }
        public string ErrorDetail { get; set; }
        public int? ErrorType { get; set; }
        public int OutFilePathType { get; set; }
        public string OutputFiles { get; set; }
        public string OutputNdsFiles { get; set; }
        public string OutputLightData { get; set; }
    }
}
