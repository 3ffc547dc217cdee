using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace RenneVik.PushMessage.Config;

/// <summary>
/// APNs推送配置（Push:APNs）
/// </summary>
public class ApnsConfig
{
    /// <summary>
    /// 是否启用
    /// </summary>
    [DisplayName("是否启用")]
    [Display(Name = "是否启用", Description = "启用时其BundleId可作为FCM消息的apns-topic")]
    public virtual bool Enabled { get; set; }

    /// <summary>
    /// iOS应用BundleId
    /// </summary>
    [DisplayName("iOS应用BundleId")]
    [Display(Name = "iOS应用BundleId", Description = "APNs头apns-topic")]
    public virtual string BundleId { get; set; }
}
