/*
 * Data payload of GetShareDirInfoAsync: a shared directory with a login name and password.
 */
namespace YunApiSDK.Model.Response
{
    public class GetShareDirInfoResponse
    {
        public string ShareDir { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }
}
