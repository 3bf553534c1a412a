/*
 * MediatR pipeline step that puts a read-through distributed cache in front of requests
 * implementing ICacheRequest. Other requests, and cache requests with Bypassed set, go straight to
 * the handler. On a miss the handler runs and its response is stored as JSON under the request's
 * Key. On a hit the stored JSON is deserialized into TResponse and the handler is skipped.
 */
using System.Text;

using MediatR;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Configuration;

using Newtonsoft.Json;

using ZensaRo.Application.Interfaces;

namespace ZensaRo.Application.Behaviors;

public class CacheBehavior<TRequest, TResponse> : IPipelineBehavior<TRequest, TResponse>
{
    private readonly IDistributedCache _cache;
    private readonly IConfiguration _configuration;

    public CacheBehavior(IDistributedCache cache, IConfiguration configuration)
    {
        _cache = cache;
        _configuration = configuration;
    }

    public async Task<TResponse> Handle(
        TRequest request,
        RequestHandlerDelegate<TResponse> next,
        CancellationToken cancellationToken)
    {
        if (request is not ICacheRequest cacheRequest)
        {
            return await next();
        }

        if (cacheRequest.Bypassed)
        {
            return await next();
        }

        var response = await _cache.GetAsync(cacheRequest.Key, cancellationToken);

        if (response is null)
        {
            var result = await next();

            if (cacheRequest.Expiration is null)
            {
                // The default is the Cache:Expiration setting in minutes, else 5, and it is
                // written back onto the request object.
                cacheRequest.Expiration = TimeSpan.FromMinutes(_configuration.GetValue<int?>("Cache:Expiration") ?? 5);
            }
            
            var options = new DistributedCacheEntryOptions() { SlidingExpiration = cacheRequest.Expiration };

            // A null result is cached as the text null, so later hits return null without running
            // the handler.
            var json = JsonConvert.SerializeObject(result);
            var encoded = Encoding.Default.GetBytes(json);

            await _cache.SetAsync(cacheRequest.Key, encoded, options, cancellationToken);

            return result;
        }
        else
        {
            var responseObj = Encoding.Default.GetString(response);
            var result = JsonConvert.DeserializeObject<TResponse>(responseObj);

            return result;
        }
    }
}
