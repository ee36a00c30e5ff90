/*
 * Posts batchNO as a decimal string. BatchNO starts at 0, so it must be set to 1 or more, or
 * CheckParams throws ArgumentException.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class QueryBatchTaskRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/QueryBatchTask";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() { { "batchNO", BatchNO.ToString() } };
        }

        protected override void CheckParams()
        {
            if (BatchNO < 1)
            {
                throw new ArgumentException("BatchNO不合法");
            }
        }

        public int BatchNO { get; set; }
    }
}
