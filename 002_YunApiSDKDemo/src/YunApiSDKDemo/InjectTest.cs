using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using YunApiSDK;
using YunApiSDK.Option;

namespace YunApiSDKDemo
{
    /// <summary>
    /// Each demo builds its own client and YunApiTest, so the task id from one run never reaches
    /// the next.
    /// </summary>
    public class InjectTest
    {
        /// <summary>
        /// 使用来自配置文件的配置项注入
        /// </summary>
        /// <returns></returns>
        public async Task TestWithConfiguration()
        {
            Console.WriteLine("Use the configuration of the configuration file to inject your config：");

            YunApiClientConfiguration yunApiClientConfiguration = new YunApiClientConfiguration();
            // The path is relative to the working directory and uses a backslash, so the file has
            // to sit under configs beside where the process starts.
            IConfiguration installDemoConfigure = new ConfigurationBuilder()
                .AddJsonFile($"configs\\server.json")
                .Build();
            // Bind fills only the keys the section holds, and properties the file leaves out keep
            // their defaults.
            installDemoConfigure
                .GetSection("YunApiClientConfiguration")
                .Bind(yunApiClientConfiguration);
            YunApiClient yunApiClient = new YunApiClient(yunApiClientConfiguration);
            YunApiTest test = new YunApiTest();
            // This callback URL goes to Test, but Test only prints config.CallbackURL, which comes
            // from the file.
            await test.Test(yunApiClient, "http://test.sdk.example/Home/NetSDKCallBack/");
            await test.QueryTaskAsync(yunApiClient);
        }

        /// <summary>
        /// 使用代码注入
        /// </summary>
        /// <returns></returns>
        public async Task TestWithNoConfiguration()
        {
            Console.WriteLine("Use code injection：");
            // Options.Create wraps the object as IOptions, which is the constructor overload used
            // here, as opposed to the plain configuration object.
            var option = Options.Create(new YunApiClientConfiguration()
            {
                ServerAddress = Constants.SERVERADDRESS, //注册地址
                TimeoutSecond = 40, //自定义访问一个URL的超时时间,单位是秒(可以省略,默认为40)
                CallbackURL = Constants.CALLBACKURL, // 		设置接收回调;
            });

            YunApiClient yunApiClient = new YunApiClient(option);
            YunApiTest test = new YunApiTest();
            await test.Test(yunApiClient, Constants.CALLBACKURL);
            await test.QueryTaskAsync(yunApiClient);
        }
        /// <summary>
        /// 使用代码注入2
        /// </summary>
        /// <returns></returns>
        public async Task TestWithNoConfiguration2()
        {
            Console.WriteLine("Use code injection2：");
            // This version leaves out TimeoutSecond, so the configuration default applies.
            var option = Options.Create(new YunApiClientConfiguration()
            {
                ServerAddress = Constants.SERVERADDRESS, //注册地址
                CallbackURL = Constants.CALLBACKURL, // 		设置接收回调
            });
            YunApiClient yunApiClient = new YunApiClient(option);
            YunApiTest test = new YunApiTest();
            await test.Test(yunApiClient, Constants.CALLBACKURL);
            await test.QueryTaskAsync(yunApiClient);
        }
    }
}
