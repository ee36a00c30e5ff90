/*
 * Data payload of QueryTaskModelFeaturesAsync: a status code and one URL string.
 */
namespace YunApiSDK.Model.Response
{
    public class QueryTaskModelFeaturesResponse
    {
        public int Status { get; set; }
        public string ModelFeaturesUrl { get; set; }
    }
}
