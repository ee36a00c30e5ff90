namespace YunApiSDKDemo
{
    public class Constants
    {
        /// <summary>
        /// These are placeholders, read by the code-injection demos.
        /// </summary>
        public const string PARTNERID = "YOUR_PARTNER_ID";
        public const string PARTNERKEY = "YOUR_PARTNER_KEY";
        /// <summary>
        /// Both addresses are used only by the code-injection demos. The environment variables
        /// SERVERADDRESS and CALLBACKURL, when set, take their place.
        /// </summary>
        public static readonly string SERVERADDRESS = System.Environment.GetEnvironmentVariable("SERVERADDRESS") ?? "http://10.122.92.228:8090";
        public static readonly string CALLBACKURL = System.Environment.GetEnvironmentVariable("CALLBACKURL") ?? "http://10.122.82.100:3399/callback/Convert/ConvertCallback";
    }
}
