/*
 * Keeps values in one MemoryCache field, each entry expiring at an absolute time; reading a key
 * that is missing, expired or stored under another type gives default(T).
 */
using Furion.DependencyInjection;
using Microsoft.Extensions.Caching.Memory;

namespace RenneVik.Caching;

/// <summary>
/// 进程内存缓存，启动时自动注册为单例ICache
/// </summary>
public class InMemoryCache : ICache, ISingleton
{
    private readonly MemoryCache _cache = new(new MemoryCacheOptions());

    /// <inheritdoc/>
    public Task<T> RetrieveAsync<T>(string key, CancellationToken cancellationToken = default)
    {
        return Task.FromResult(_cache.TryGetValue(key, out T value) ? value : default);
    }

    /// <inheritdoc/>
    public Task StoreAsync<T>(string key, T value, DateTime expireAt, CancellationToken cancellationToken = default)
    {
        // A DateTime of unspecified kind is taken as local time when turned into the absolute
        // expiry.
        _cache.Set(key, value, new DateTimeOffset(expireAt));
        return Task.CompletedTask;
    }
}
