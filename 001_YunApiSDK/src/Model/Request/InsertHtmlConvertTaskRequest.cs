/*
 * Builds the form for an HTML conversion task with eight fields: three ints as decimal strings and
 * five strings as set. Only InputFiles is validated; null, empty or whitespace throws
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class InsertHtmlConvertTaskRequest:BaseRequest
    {
         public override string Action => "/nds_requests/Common/InsertHtmlConvertTask";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() {
                { "inputFiles" ,InputFiles},
                { "modelName" ,ModelName},
                { "viewerType" ,ViewerType.ToString()},
                { "viewerPath" ,ViewerPath},
                { "assemblyFolder" ,AssemblyFolder},
                { "returnURL",ReturnURL },
                { "priority" ,Priority.ToString()},
                { "inputFileType" ,InputFileType.ToString()}
            };
        }
        protected override void CheckParams()
        {
            if (string.IsNullOrWhiteSpace(InputFiles)) throw new ArgumentNullException(nameof(InputFiles));
        }

        public string InputFiles { get; set; }
        public string ModelName { get; set; }
        /// <summary>
        /// Both defaults, ViewerType 1 and InputFileType 4, are sent unless overwritten.
        /// </summary>
        public int ViewerType { get; set; } = 1;
        public string ViewerPath { get; set; }
        public string AssemblyFolder { get; set; }
        public string ReturnURL { get; set; }
        public int Priority { get; set; }
        public int InputFileType { get; set; } = 4;
    }
}
