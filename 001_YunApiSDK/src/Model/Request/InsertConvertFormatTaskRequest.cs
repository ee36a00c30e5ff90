/*
 * Builds the form for a format-conversion task with eleven fields: the two ints are sent as
 * decimal strings and the nine strings are sent as set. CheckParams rejects only a null, empty or
 * whitespace InputFiles, and it throws ArgumentNullException even for whitespace. Every other
 * field goes out unchecked.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class InsertConvertFormatTaskRequest:BaseRequest
    {
         public override string Action => "/nds_requests/Common/InsertConvertFormatTask";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() {
                { "taskDescription",TaskDescription },
                { "priority",Priority.ToString() },
                {"inputFileType" ,InputFileType.ToString() },
                {"returnURL",ReturnURL },
                { "inputFiles" ,InputFiles},
                { "mainFile" ,MainFile},
                { "outputExt" ,OutputExt},
                { "formatType" ,FormatType},
                { "rotation" ,Rotation},
                { "color" ,Color},
                { "dpi" ,Dpi}
            };
        }
        protected override void CheckParams()
        {
            if (string.IsNullOrWhiteSpace(InputFiles)) throw new ArgumentNullException(nameof(InputFiles));
        }

        public string TaskDescription { get; set; }
        public int Priority { get; set; }
        /// <summary>
        /// Defaults to 4, so the form carries "4" unless the caller sets another value; Priority
        /// defaults to 0 and is sent as "0".
        /// </summary>
        public int InputFileType { get; set; } = 4;
        public string ReturnURL { get; set; }
        public string InputFiles { get; set; }
        public string MainFile { get; set; }
        public string OutputExt { get; set; }
        public string FormatType { get; set; }
        public string Rotation { get; set; }
        public string Color { get; set; }
        public string Dpi { get; set; }
    }
}
