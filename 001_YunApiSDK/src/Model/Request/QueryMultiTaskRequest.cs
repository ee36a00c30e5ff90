/*
 * Posts TaskList verbatim as the taskList field. A null, empty or whitespace list throws
 * ArgumentNullException, and no format check is made.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class QueryMultiTaskRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/QueryMultiTask";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() { { "taskList", TaskList } };
        }
        protected override void CheckParams()
        {
            if (string.IsNullOrWhiteSpace(TaskList)) throw new ArgumentNullException(nameof(TaskList));
        }

        public string TaskList { get; set; }
    }
}
