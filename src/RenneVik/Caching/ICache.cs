namespace RenneVik.Caching;

/// <summary>
/// 缓存接口
/// </summary>
public interface ICache
{
    /// <summary>
    /// 读取缓存，未命中或已过期时返回默认值
    /// </summary>
    Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default);

    /// <summary>
    /// 写入缓存，到expireAt时过期
    /// </summary>
    Task StoreAsync<T>(string key, T value, DateTime expireAt, CancellationToken cancellationToken = default);
}
