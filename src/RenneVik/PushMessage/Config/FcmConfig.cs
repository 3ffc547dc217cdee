using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.PushMessage.Config;

/// <summary>
/// FCM推送配置（Push:FCM）
/// </summary>
public class FcmConfig
{
    /// <summary>
    /// 是否启用
    /// </summary>
    [DisplayName("是否启用")]
    [Display(Name = "是否启用", Description = "未启用时推送直接返回SERVICE_DISABLED")]
    public virtual bool Enabled { get; set; }

    /// <summary>
    /// Firebase项目ID
    /// </summary>
    [DisplayName("Firebase项目ID")]
    [Display(Name = "Firebase项目ID", Description = "FCM v1 发送地址中的项目ID")]
    public virtual string ProjectId { get; set; }

    /// <summary>
    /// iOS应用BundleId
    /// </summary>
    [DisplayName("iOS应用BundleId")]
    [Display(Name = "iOS应用BundleId", Description = "APNs头apns-topic，优先于APNs配置的BundleId")]
    public virtual string IosBundleId { get; set; }

    /// <summary>
    /// 服务账号密钥文件路径
    /// </summary>
    [DisplayName("服务账号密钥文件路径")]
    [Display(Name = "服务账号密钥文件路径", Description = "服务账号JSON密钥文件路径，相对于Web根目录或内容根目录")]
    public virtual string JsonKeyFilePath { get; set; }
}
