/*
 * Data payload of GetFtpInfoAsync: an FTP location with a login name and password.
 */
namespace YunApiSDK.Model.Response
{
    public class GetFtpInfoResponse
    {
        public string Ftp { get; set; }
        public string FtpUserName { get; set; }
        public string FtpPassword { get; set; }
    }
}
