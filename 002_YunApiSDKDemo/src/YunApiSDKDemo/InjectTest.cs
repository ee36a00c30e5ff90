/*
 * Builds a YunApiClient in three ways and runs the same create-then-query demo on each. The first
 * way reads the YunApiClientConfiguration section of configs/server.json, and the other two take
 * their values from Constants. Of those two, one hands in its own HttpClient with a 40-second
 * timeout. Each method creates a fresh YunApiTest and calls Test before QueryTaskAsync, because
 * the query uses the task ID that Test stored.
 */
using System;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using System.Net.Http;
using YunApiSDK;
using YunApiSDK.Model;

namespace YunApiSDKDemo
{
    public class InjectTest
    {
        /// <summary>
        /// 使用来自配置文件的配置项注入
        /// </summary>
        /// <returns></returns>
        public async Task TestWithConfiguration()
        {
            Console.WriteLine("Use the configuration of the configuration file to inject your config：");

            // Bind fills the properties whose names match keys in the section, and keys missing
            // from the file leave those properties at their defaults.
            YunApiConfig yunApiClientConfiguration = new YunApiConfig();
            // The path is relative to the program's own folder, where the build copies
            // configs/server.json.
            IConfiguration installDemoConfigure = new ConfigurationBuilder()
                .AddJsonFile("configs/server.json")
                .Build();
            installDemoConfigure
                .GetSection("YunApiClientConfiguration")
                .Bind(yunApiClientConfiguration);
            YunApiClient yunApiClient = new YunApiClient(yunApiClientConfiguration.PartnerID, yunApiClientConfiguration.SecretKey, yunApiClientConfiguration.ApiServer);
            YunApiTest test = new YunApiTest();
            // The callback URL comes from the file.
            await test.Test(yunApiClient, yunApiClientConfiguration, installDemoConfigure["YunApiClientConfiguration:CallbackURL"]);
            // This must follow Test on the same YunApiTest instance, because the query uses the
            // task ID stored there, which stays 0 if creation failed.
            await test.QueryTaskAsync(yunApiClient);
        }

        /// <summary>
        /// 使用代码注入
        /// </summary>
        /// <returns></returns>
        public async Task TestWithNoConfiguration()
        {
            Console.WriteLine("Use code injection：");
            // The HttpClient handed in carries the timeout.
            var option = new YunApiConfig()
            {
                PartnerID = Constants.PARTNERID,
                SecretKey = Constants.PARTNERKEY,
                ApiServer = Constants.SERVERADDRESS, //注册地址
            };
            var httpClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(40) }; //自定义访问一个URL的超时时间(可以省略,默认为100秒)

            YunApiClient yunApiClient = new YunApiClient(httpClient, option.PartnerID, option.SecretKey, option.ApiServer);
            YunApiTest test = new YunApiTest();
            await test.Test(yunApiClient, option, Constants.CALLBACKURL);
            await test.QueryTaskAsync(yunApiClient);
        }
        /// <summary>
        /// 使用代码注入2
        /// </summary>
        /// <returns></returns>
        public async Task TestWithNoConfiguration2()
        {
            Console.WriteLine("Use code injection2：");
            // This version leaves out the timeout, so HttpClient's default applies.
            var option = new YunApiConfig()
            {
                PartnerID = Constants.PARTNERID,
                SecretKey = Constants.PARTNERKEY,
                ApiServer = Constants.SERVERADDRESS, //注册地址
            };
            // This uses the overload without an HttpClient, the same one the file-based demo uses.
            YunApiClient yunApiClient = new YunApiClient(option.PartnerID, option.SecretKey, option.ApiServer);
            YunApiTest test = new YunApiTest();
            await test.Test(yunApiClient, option, Constants.CALLBACKURL);
            await test.QueryTaskAsync(yunApiClient);
        }
    }
}
