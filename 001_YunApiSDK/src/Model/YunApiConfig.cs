/*
 * Bound from configuration by AddYunApiClient and read by the options constructor.
 */
namespace YunApiSDK.Model
{
    public class YunApiConfig
    {
        public string PartnerID { get; set; }
        public string SecretKey { get; set; }
        public string ApiServer { get; set; }
    }
}
