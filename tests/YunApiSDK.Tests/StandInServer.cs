using Microsoft.AspNetCore.Builder;
using YunApiSDK;

// The demo's test reads what the program prints, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YunApiSDK.Tests
{
    /// <summary>
    /// The stand-in server of stubs/YunApiServer, on a free port of 127.0.0.1.
    /// </summary>
    public class StandInServer : IAsyncLifetime
    {
        public const string PartnerID = "YOUR_PARTNER_ID";
        public const string SecretKey = "YOUR_PARTNER_KEY";

        private WebApplication app;

        public string Url { get; private set; }

        public async Task InitializeAsync()
        {
            app = YunApiServer.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--contentRoot", AppContext.BaseDirectory, "--Logging:LogLevel:Default=Warning" });
            await app.StartAsync();
            Url = app.Urls.First();
        }

        public YunApiClient Client(string secretKey = SecretKey)
        {
            return new YunApiClient(PartnerID, secretKey, Url);
        }

        public async Task DisposeAsync()
        {
            await app.DisposeAsync();
        }
    }
}
