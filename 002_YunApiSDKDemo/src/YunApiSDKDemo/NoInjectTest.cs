/*
 * Repeats the file-based setup of InjectTest. It binds the YunApiClientConfiguration section of
 * configs/server.json into a YunApiConfig, builds a client from its partner ID, secret key and
 * server, and then runs the create-then-query demo.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using YunApiSDK;
using YunApiSDK.Model;

namespace YunApiSDKDemo
{
    internal class NoInjectTest
    {
        /// <summary>
        /// 使用来自配置文件的配置项注入
        /// </summary>
        /// <returns></returns>
        public async Task Test()
        {
            Console.WriteLine("Use the configuration of the configuration file to inject your config：");

            YunApiConfig yunApiClientConfiguration = new YunApiConfig();
            // AddJsonFile without the optional flag throws at Build when configs/server.json is
            // missing, so the demo stops before any request is sent.
            IConfiguration installDemoConfigure = new ConfigurationBuilder()
                .AddJsonFile("configs/server.json")
                .Build();
            installDemoConfigure
                .GetSection("YunApiClientConfiguration")
                .Bind(yunApiClientConfiguration);
            // This passes the bound values directly, not wrapped in IOptions.
            YunApiClient yunApiClient = new YunApiClient(yunApiClientConfiguration.PartnerID, yunApiClientConfiguration.SecretKey, yunApiClientConfiguration.ApiServer);
            YunApiTest test = new YunApiTest();
            await test.Test(yunApiClient, yunApiClientConfiguration, installDemoConfigure["YunApiClientConfiguration:CallbackURL"]);
            // This runs after Test on the same instance so that it queries the task ID Test saved.
            await test.QueryTaskAsync(yunApiClient);
        }
    }

}
