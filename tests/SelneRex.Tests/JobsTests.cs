using com.companyname.SELNEREX;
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

    [Fact]
    public void ScanPageOpensTheDetailOfAPickedOrScannedTag()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("s49557", "[{\"s49660\": \"Mario Rossi\", \"s49906\": \"S\", \"s49841\": [{\"s49660\": \"T1\", \"s49829\": \"Truck\", \"s50028\": \"s24418\"}]}]");
            app.StartApp();
            app.Login("mario", "secret", "W1");

            Device.Do("tap scanEntryButton");
            Assert.Contains("dialog NoticeDialog", Device.Do("pick lstView 0"));
            Device.Do("tap btnAvanti");
            Device.Do("type formRefField REF-9");
            string screen = Device.Do("pick lstView 0");
            Assert.Contains($"detailText1({Resource.Id.detailText1}) TextView \"REF-9\"", screen);
            Assert.Contains($"detailText2({Resource.Id.detailText2}) TextView \"T1\"", screen);
            Assert.Contains($"detailText3({Resource.Id.detailText3}) TextView \"TRUCK\"", screen);

            Device.Do("tap detailBackButton");
            Device.Do("tap scanEntryButton");
            Device.Do("tap btnScan");
            screen = Device.Do("scan s22440;x;s22470;TAX-1;s22472;T1");
            Assert.Contains("applicationIdText(2131296637) TextView \"TAX-1\"", screen);
            screen = Device.Do("tap selectedButton");
            Assert.Contains($"detailText1({Resource.Id.detailText1}) TextView \"TAX-1\"", screen);
        }
    }
}
