/*
 * Runs four demos one after another, awaiting each so its create-and-query round finishes before
 * the next starts.
 */
using System.Threading.Tasks;
using YunApiSDKDemo;

internal class Program
{
    static async Task Main(string[] args)
    {
        await new InjectTest().TestWithConfiguration();
        await new InjectTest().TestWithNoConfiguration();
        await new InjectTest().TestWithNoConfiguration2();
        await new NoInjectTest().Test();
    }
}
