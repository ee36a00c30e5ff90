/*
 * Builds the form for a presigned upload URL with fileName and folderName fields. CheckParams
 * throws ArgumentException when FileName is null, empty or whitespace, and this happens before
 * BuildContent creates any body. FolderName is never checked and is passed as set.
 */
using System;
using System.Collections.Generic;

namespace YunApiSDK.Model.Request
{
    public class GetPresignedUrlRequest : BaseRequest
    {
        public override string Action => "/nds_requests/Common/GetPresignedUploadUrl";
        protected override Dictionary<string, string> BuildRequestContent()
        {
            return new Dictionary<string, string>() {
                { "fileName", FileName },
                { "folderName", FolderName }
            };
        }
        protected override void CheckParams()
        {
            if (string.IsNullOrWhiteSpace(FileName))
                throw new ArgumentException("参数FileName不能为空",nameof(FileName));
        }
        public string FileName { get; set; }
        public string FolderName { get; set; }
    }
}
