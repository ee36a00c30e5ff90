/*
 * Posts taskID as a decimal string. TaskID defaults to 0, and any value below 1 throws
 * ArgumentException before the form is built.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class QueryTaskModelFeaturesRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/QueryTaskModelFeatures";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() {
                {"taskID",TaskID.ToString() }
            };
        }
        protected override void CheckParams()
        {
            if(TaskID<1)throw new ArgumentException("TaskID不合理",nameof(TaskID));
        }

        public int TaskID { get; set; }
    }
}
