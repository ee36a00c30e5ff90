namespace YunApiSDKCallBackDemo.Model
{
    /// <summary>
    /// 任务回调 数据模型
    /// </summary>
    public class CallbackRequest
    {
        /// <summary>
        /// CAD云转换的ID
        /// </summary>
        public string? ApiKeyData { get; set; }
        /// <summary>
        /// 公有转换Key验签数据
        /// </summary>
        public string? ShaKeyData { get; set; }
        /// <summary>
        /// 当前时间戳(Unix)
        /// </summary>
        public string? TimeStampData { get; set; }

        /// <summary>
        /// <para>0：最终回调；1：中转地址第一次回调拆包数据；2：中转地址第二次回调有效转换数据文件，需要自行处理</para>
        /// </summary>
        public int? ReturnType { get; set; }

        /// <summary>
        /// 任务编号(唯一标识)
        /// </summary>
        public int? TaskID { get; set; }

        /// <summary>
        /// 打包文件批次
        /// </summary>
        public int? BatchNO { get; set; }

        /// <summary>
        /// 文件云转后将文件拆分插入数据库
        /// <para>List#TaskID：任务编号，子任务的任务编号与主任务相同</para>
        /// <para>List#ItemID：子任务编号，与TaskID配合使用可查找到对应任务，任务已拆解，同一个任务ID下的ItemID可能有多个，使用时需要注意进行区分。</para>
        /// </summary>
        public List<TaskInfo>? ChildList { get; set; }

        /// <summary>
        /// 文件云转任务状态，TaskID + ItemID为唯一
        /// <para>1：准备中</para>
        /// <para>2：转换中</para>
        /// <para>3：完成</para>
        /// <para>4：出错</para>
        /// </summary>
        public int? Status { get; set; }

        /// <summary>
        /// 出现错误描述
        /// </summary>
        public string? ErrorDescription { get; set; }

        /// <summary>
        /// 出现错误详细描述
        /// </summary>
        public string? ErrorDetail { get; set; }

        /// <summary>
        /// <para>出现错误类型(错误列表和错误描述请参考API文档)</para>
        /// </summary>
        public string? ErrorType { get; set; }

        /// <summary>
        /// 文件上传地址
        /// <para>如Http://Xxx.Com/Upload/AB.Dwg，PreviewURL+jsn文件文件名=JsonURL</para>
        /// </summary>
        public string? PreviewURL { get; set; }

        /// <summary>
        /// Json地址
        /// </summary>
        public string? JsonURL { get; set; }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string? ImgURL { get; set; }
        /// <summary>
        /// 文件下载链接
        /// <para>输出文件列表，“;”分隔</para>
        /// </summary>
        public string? OutputFiles { get; set; }

        /// <summary>
        /// FTP云转上传地址，NULL 和空则表示未启用FTP云转上传
        /// </summary>
        public string? Ftp { get; set; }
        /// <summary>
        /// FTP上传登录用户名
        /// </summary>
        public string? FtpUserName { get; set; }
        /// <summary>
        /// FTP上传登录密码
        /// </summary>
        public string? FtpPassword { get; set; }

        /// <summary>
        /// NDS云存储输出地址，NULL 和空则表示没有使用此功能
        /// </summary>
        public string? OutputNdsFiles { get; set; }

        /// <summary>
        /// 云存储分享地址，NULL 和空则表示没有使用此功能。
        /// </summary>
        public string? OutputShareFiles { get; set; }
        /// <summary>
        /// 是否开启了NDS分享：true：开启分享，false：无分享
        /// </summary>
        public string? Share { get; set; }
        /// <summary>
        /// NDS分享账号（“share = true”时此数据有效）NDS分享登录用户名，客户端转换时用户名+密码为空则表示使用匿名账号。
        /// </summary>
        public string? ShareUserName { get; set; }
        /// <summary>
        /// NDS分享密码（“share = true”时此数据有效）NDS分享登录密码，客户端转换时用户名+密码为空则表示使用匿名账号。
        /// </summary>
        public string? SharePassword { get; set; }
    }

    /// <summary>
    /// One split sub-task within a callback's ChildList. Its TaskID equals the parent's TaskID, so
    /// only TaskID plus ItemID identifies an entry. Status and ChildTaskState use a six-value scale
    /// (1 queued to 6 terminated). CallbackRequest.Status uses four values, where 3 means
    /// completed, so the two codes cannot be compared directly. OutputFiles holds several links
    /// separated by ';'. PartnerID, FileName, OutputFiles and ImgURL are non-nullable strings, but
    /// they stay null when the binder finds no value for them.
    /// </summary>
    public class TaskInfo
    {
        /// <summary>
        /// 任务编号
        /// </summary>
        public int ItemID { get; set; }

        /// <summary>
        /// 任务编号(唯一标识)
        /// </summary>
        public int TaskID { get; set; }

        /// <summary>
        /// 合作伙伴ID，任务备注，便于对任务进行标识
        /// </summary>
        public string PartnerID { get; set; }

        /// <summary>
        /// 回调地址
        /// </summary>
        public string? ReturnURL { get; set; }

        /// <summary>
        /// 任务开始时间
        /// </summary>
        public DateTime BeginTime { get; set; }

        /// <summary>
        /// 任务结束时间
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// 任务回调时间
        /// </summary>
        public DateTime? ReturnTime { get; set; }

        /// <summary>
        /// <para>子任务状态，仅限 父任务/子任务 拆解的子任务</para>
        /// <para>1：排队中；2：准备中；3：转换中；4：完成；5：出错；6：终止</para>
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 文件云转后文件名
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// 任务描述字段
        /// </summary>
        public string? TaskDescription { get; set; }

        /// <summary>
        /// 接口上传文件列表
        /// </summary>
        public string? InputFiles { get; set; }


        /// <summary>
        /// 输出文件列表，“;”分隔
        /// </summary>
        public string OutputFiles { get; set; }

        /// <summary>
        /// 任务出错类型
        /// </summary>
        public int? ErrorType { get; set; }

        /// <summary>
        /// 任务出错描述
        /// </summary>
        public string? ErrorDescription { get; set; }

        /// <summary>
        /// 转换器版本
        /// </summary>
        public string? ConverterVersion { get; set; }

        /// <summary>
        /// 任务类型
        /// <para>1：Http转换; 2：FTP转入和FTP回传, 3：NDS云转入和NDS云回传</para>
        /// </summary>
        public int TaskType { get; set; }

        /// <summary>
        /// 为父任务ID，拆解的任务默认无上级
        /// </summary>
        public int? ParentTaskID { get; set; }

        /// <summary>
        /// <para>子任务状态，仅限 父任务/子任务 拆解的子任务</para>
        /// <para>1：排队中；2：准备中；3：转换中；4：完成；5：出错；6：终止</para>
        /// </summary>
        public int? ChildTaskState { get; set; }

        /// <summary>
        /// 客户编码，业务应用至少保证这个编码不重
        /// </summary>
        public long? ItemCode { get; set; }

        /// <summary>
        /// <para>查看图纸类型</para>
        /// <para>1：WebGL轻量化显示 2：三维图形技术</para>
        /// </summary>
        public int ViewType { get; set; }

        /// <summary>
        /// 缩略图
        /// </summary>
        public string ImgURL { get; set; }

        /// <summary>
        /// 企业id
        /// </summary>
        public int EnterpriseID { get; set; }

        /// <summary>
        /// 所属环境ID
        /// </summary>
        public int? EnvID { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime? CreateTime { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? UpdateTime { get; set; }

        /// <summary>
        /// 优先等级，数字越小，级别越高
        /// </summary>
        public int? Priority { get; set; }

        /// <summary>
        /// 输入文件大小（MB）
        /// </summary>
        public int? InputFileSize { get; set; }

        /// <summary>
        /// 输出文件大小（MB）
        /// </summary>
        public int? OutputFileSize { get; set; }

        /// <summary>
        /// 输入文件类型：1：图纸文件，2：图纸压缩包
        /// </summary>
        public int? InputType { get; set; }

        /// <summary>
        /// 输出文件类型
        /// </summary>
        public int? OutputType { get; set; }
    }
}
