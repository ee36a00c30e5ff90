namespace YunApiSDKDemo
{
    public class Constants
    {
        /// <summary>
        /// These are placeholders, and nothing shown here reads PARTNERID or PARTNETKEY.
        /// </summary>
        public const string PARTNERID = "YOUR_PARTNER_ID";
        public const string PARTNETKEY = "YOUR_PARTNER_KEY";
        /// <summary>
        /// Both addresses are used only by the code-injection demos.
        /// </summary>
        public const string SERVERADDRESS = "http://10.122.92.228:8090";
        public const string CALLBACKURL = "http://10.122.82.100:3399/callback/Convert/ConvertCallback";
    }
}
