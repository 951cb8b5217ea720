using System.IO;
using System.Linq;
using StandIn;
using Xunit;

public class JobsTests
{
    private const string JobList = "[{\"s62545\": 5, \"s59068\": \"Rossi SpA\", \"s62564\": \"R-5\", \"s62595\": \"Pallets\"}]";

    [Fact]
    public void PickingAJobQueuesTheSelectionAndTheNextStartUploadsIt()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("s58925", JobList);
            app.StartApp();
            app.Login("mario", "secret", "W1");

            string screen = Device.Do("tap jobListButton");
            screen = Device.Wait();
            Assert.Contains("| R-5 | Pallets |", screen);

            screen = Device.Do("pick ws_itip_listView 0");
            Assert.Contains("extrasRecords", screen);
            Assert.Equal(5, AppState.em);
            Assert.Single(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(6368), SearchOption.AllDirectories));

            app.StartApp();
            Device.Wait();
            Assert.Single(app.Received("s7924"));
            Assert.Empty(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(6368), SearchOption.AllDirectories));
        }
    }
}
