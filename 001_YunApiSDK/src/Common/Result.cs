/*
 * Response envelopes: BaseResult carries a ResultStatus code and message, and Result<T> or Result
 * adds Data, either typed or as object.
 */
namespace YunApiSDK.Common
{
    public class Result<T>:BaseResult
    {
        public T Data { get; set; }
    }

    public class BaseResult
    {
        public ResultStatus Status { get; set; }
    }
    public class Result:BaseResult
    {
        public object Data { get; set; }
    }

    public class ResultStatus
    {
        public int Code { get; set; }
        public string Msg { get; set; }
    }
}
