/*
 * Builds the eight-field insert form, with Priority and InputFileType sent as decimal strings.
 * This form and its check are inherited unchanged by the batch and the two part-convert requests.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class InsertTaskRequest:BaseRequest
    {
        public override string Action => "/nds_requests/Common/InsertTask";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() {
                { "inputFiles",InputFiles },
                { "inputURL",InputURL },
                { "inputNdsFile",InputNdsFile },
                { "taskDescription",TaskDescription},
                { "returnURL",ReturnURL },
                {"mainFile",MainFile},
                { "priority",Priority.ToString() },
                {"inputFileType",InputFileType.ToString() }
            };
        }

        protected override void CheckParams()
        {
            // At least one of the three sources must be non-empty. IsNullOrEmpty is used here, so
            // InputURL = " " passes, unlike the whitespace checks in the other requests.
            if (string.IsNullOrEmpty(InputNdsFile) && string.IsNullOrEmpty(InputFiles) && string.IsNullOrEmpty(InputURL))
            {
                throw new ArgumentException("InputFiles 、InputURL 、InputNdsFile 必须有一个不为空");
            }
        }

        public string InputFiles { get; set; }
        public string InputURL { get; set; }
        public string InputNdsFile { get; set; }
        public string TaskDescription { get; set; }
        public string ReturnURL { get; set; }
        public string MainFile { get; set; }
        public int Priority { get; set; }
        public int InputFileType { get; set; } = 4;
    }
}
