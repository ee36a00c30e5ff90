/*
 * Registers the client for dependency injection. It binds YunApiConfig from the given
 * configuration, registers YunApiClient as transient, and adds IHttpClientFactory so the
 * factory-and-options constructor can be resolved.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using YunApiSDK.Model;

namespace YunApiSDK
{
    public static class YunApiClientExtension
    {
        public static IServiceCollection AddYunApiClient(this IServiceCollection services,IConfiguration configuration)
        {
            services.Configure<YunApiConfig>(configuration);
            services.AddTransient<YunApiClient>();
            services.AddHttpClient();
            return services;
        }
    }
}
