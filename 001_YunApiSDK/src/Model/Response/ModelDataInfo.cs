/*
 * One element of the list that QueryTaskModelInfoAsync returns: three URL strings.
 */
namespace YunApiSDK.Model.Response
{
    public class ModelDataInfo
    {
        public string ModelInfoURL { get; set; }
        public string PmiInfoURL { get; set; }
        public string PropertyInfoURL { get; set; }
    }
}
