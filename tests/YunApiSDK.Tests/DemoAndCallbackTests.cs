using Microsoft.AspNetCore.Mvc.Testing;
using YunApiSDK.Model;
using YunApiSDKDemo;
using CallbackExtensions = YunApiSDKCallBackDemo.Common.Extensions;

namespace YunApiSDK.Tests
{
    public class DemoAndCallbackTests : IClassFixture<StandInServer>
    {
        private readonly StandInServer server;

        public DemoAndCallbackTests(StandInServer server)
        {
            this.server = server;
        }

        [Fact]
        public async Task DemoCreatesAndQueriesAFormatTask()
        {
            var config = new YunApiConfig() { PartnerID = StandInServer.PartnerID, SecretKey = StandInServer.SecretKey, ApiServer = server.Url };
            var output = new StringWriter();
            TextWriter stdout = Console.Out;
            // Output is captured so the assertions can read it, and stdin holds one empty line so
            // a console read returns at once instead of waiting.
            Console.SetOut(output);
            Console.SetIn(new StringReader(Environment.NewLine));
            try
            {
                using var client = server.Client();
                var test = new YunApiTest();
                await test.Test(client, config, "http://127.0.0.1:1/callback/Convert/ConvertCallback");
                await test.QueryTaskAsync(client);
            }
            finally
            {
                // Restored even when the demo throws, so later tests' output is not captured.
                Console.SetOut(stdout);
            }

            Assert.Contains("ServerAddress:" + server.Url, output.ToString());
            Assert.Matches(@"Task create success,taskId:(\d+)", output.ToString());
            Assert.Matches(@"OSSUrl:http://\S+/doc\.pdf\s+State corresponds to Constant: 3", output.ToString());
        }

        [Fact]
        public async Task CallbackAnswers200WithItsText()
        {
            using var factory = new WebApplicationFactory<Program>();

            var response = await factory.CreateClient().PostAsync("/callback/Convert/ConvertCallback?TaskID=7&Status=3", null);

            Assert.Equal(System.Net.HttpStatusCode.OK, response.StatusCode);
            Assert.Equal("返回值为200 或者 success", await response.Content.ReadAsStringAsync());
        }

        [Fact]
        public void CallbackExtensionsDigest()
        {
            Assert.Equal("ungWv48Bz+pBQUDeXa4iI7ADYaOWF3qctBD/YfIAFa0=", CallbackExtensions.SHA256Encrypt("abc"));
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CallbackExtensions.EIPEncryptMd5("abc"));
        }
    }
}
