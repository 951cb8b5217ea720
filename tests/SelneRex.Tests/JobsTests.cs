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
            Assert.Equal(5, AppState.PickedJobId);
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
            // The tag is taken from the contact with no key (s49698), not from the one made for another key.
            app.WriteTable("s49557", "[{\"s49660\": \"Mario Rossi\", \"s49698\": \"OTHER@EXAMPLE.COM\", \"s49906\": \"S\", \"s49841\": [{\"s49660\": \"T1\", \"s49829\": \"Truck\", \"s50028\": \"s24418\"}]},"
                + " {\"s49660\": \"Luca Verdi\", \"s49906\": \"S\", \"s49841\": [{\"s49660\": \"T1\", \"s49829\": \"Van\", \"s50028\": \"s24418\"}]}]");
            app.StartApp();
            app.Login("mario", "secret", "W1");

            Device.Do("tap scanEntryButton");
            Assert.Contains("dialog NoticeDialog", Device.Do("pick lstView 0"));
            Device.Do("tap btnAvanti");
            Device.Do("type formRefField REF-9");
            string screen = Device.Do("pick lstView 0");
            Assert.Contains($"detailText1({Resource.Id.detailText1}) TextView \"REF-9\"", screen);
            Assert.Contains($"detailText2({Resource.Id.detailText2}) TextView \"T1\"", screen);
            Assert.Contains($"detailText3({Resource.Id.detailText3}) TextView \"VAN\"", screen);

            Device.Do("tap detailBackButton");
            Device.Do("tap scanEntryButton");
            Device.Do("tap btnScan");
            screen = Device.Do("scan s22440;x;s22470;TAX-1;s22472;T1");
            Assert.Contains("applicationIdText(2131296637) TextView \"TAX-1\"", screen);
            screen = Device.Do("tap selectedButton");
            Assert.Contains($"detailText1({Resource.Id.detailText1}) TextView \"TAX-1\"", screen);
        }
    }

    // Two checklist contacts of the vehicle TR1: brakes (mandatory) and lights.
    private const string Contacts = "[{\"s49660\": \"Brakes\", \"s49829\": \"B-1\", \"s49871\": \"S\", \"s49708\": \"S\", \"s49920\": \"S\", \"s49841\": [{\"s49660\": \"TR1\", \"s49829\": \"AB123\"}]},"
        + "{\"s49660\": \"Lights\", \"s49829\": \"L-1\", \"s49708\": \"S\", \"s49920\": \"S\", \"s49841\": [{\"s49660\": \"TR1\"}]}]";

    // The settings the hub reads; a test sets some of them (NAME or NAME=VALUE) and the others keep
    // a new device's values (off).
    private static AppHarness StartWithJob(string record, params string[] set)
    {
        string settings = string.Join(", ", set.Select(entry => entry.Contains('=') ? entry : entry + "=S")
            .Select(entry => $"\"{entry.Split('=')[0]}\": \"{entry.Split('=')[1]}\""));
        AppHarness app = new AppHarness();
        app.StartServer();
        app.WriteTable("s58925", JobList);
        app.WriteTable("s60127", record);
        app.WriteTable("s49557", Contacts);
        app.WriteTable("IMPOSTAZIONI", "[{" + settings + "}]");
        app.StartApp();
        app.Login("mario", "secret", "W1");
        Device.Do("tap jobListButton");
        Device.Wait();
        Device.Do("pick ws_itip_listView 0");
        return app;
    }

    /// <summary>
    /// Fills the checklist: the lights first, so that confirming warns of the empty brakes; then
    /// the brakes, and confirms.
    /// </summary>
    private static string FillChecklist(string confirmButton)
    {
        Device.Do("pick checklistView 1");
        string screen = Device.Do("tap btnSend");
        Assert.Contains("s16548", screen);
        Assert.Contains("L-1", Device.Do("screen"));
        Device.Do("tap btnAvanti");
        Device.Do("pick checklistView 0");
        Device.Do("pick checklistView 0");
        Assert.Contains("dialog TwoChoiceDialog", Device.Do("tap btnSend"));
        Device.Do("tap " + confirmButton);
        return Device.Wait();
    }

    [Fact]
    public void AuthorClosesTheJobThroughTheVehicleChecklist()
    {
        using (AppHarness app = StartWithJob(
            "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s35915\": [{\"s35920\": 1, \"s35933\": \"s35248\", \"s35948\": \"Pickup 1\"}]}]",
            "IsTagged", "IsLocal", "ChecklistSettings=Tractor", "StartChecklist=TR1"))
        {
            string screen = Device.Do("tap extrasHubButton");
            Assert.Contains("buttonConfirm", screen);
            screen = Device.Do("tap buttonConfirm");
            Assert.Contains("TRACTOR", screen);

            screen = FillChecklist("btnConferma");
            Assert.Contains("extrasRecords(2131296912) TextView \"J-1 Pickup 1 S\"", screen);
            string report = File.ReadAllText(Assert.Single(app.Received("s5585")));
            Assert.Contains("BRAKES", report);
            Assert.Contains("s24345", report);
            Assert.Contains(StringResources.Lookup(24402), report);
        }
    }

    [Fact]
    public void DeliveryIsNavigatedToThenConfirmedAndItsQueuedReportUploaded()
    {
        using (AppHarness app = StartWithJob(
            File.ReadAllText(Path.Combine(AppHarness.Root, "stubs", "Server", "example", "tables", "s60127.json")),
            "IsShared", "IsFocused", "ChecklistSettings=Tractor", "StartChecklist=TR1"))
        {
            string screen = Device.Do("tap extrasHubButton");
            Assert.Contains("intent: ", screen);
            screen = Device.Do("tap buttonFirma");
            Assert.Contains("intent: action=s55083", screen);

            Device.Do("tap buttonConferma");
            screen = FillChecklist("btnConferma");
            Assert.Contains("buttonConferma(" + com.companyname.SELNEREX.Resource.Id.buttonConferma + ") Button \"s12639\" disabled", screen);
            Assert.True(AppState2.Records[0].IsClosed);
            Assert.Empty(app.Received("s58401"));

            app.StartApp();
            Device.Wait();
            Assert.Contains("LIGHTS", File.ReadAllText(Assert.Single(app.Received("s58401"))));
        }
    }

    [Theory]
    [InlineData("IsSearching", "s59545")]
    [InlineData("IsFiltered", "s61214")]
    public void RoleSaverSendsItsReportAfterTheDistanceReport(string roleFlag, string command)
    {
        using (AppHarness app = StartWithJob(
            "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s45879\": 45.0703, \"s45890\": 7.6869}]",
            roleFlag, "IsLoggedIn", "IsQueued"))
        {
            app.WriteTable("s61615", "[{\"s61715\": \"TOK-1\"}]");
            Device.Do("gps 41.9028 12.4964");
            Device.Do("tap extrasHubButton");
            Assert.Contains("dialog TwoChoiceDialog", Device.Do("tap buttonConfirm"));
            Device.Do("tap btnConferma");
            string screen = Device.Wait();
            Assert.Contains("\"J-1  S\"", screen);
            Assert.Single(app.Received(command));
            Assert.Single(app.Received("s50508"));
            // Only the Assignee and the Observer fetch the token that gates the details button.
            Assert.Equal(roleFlag == "IsFiltered" ? "TOK-1" : "", AppState.ServiceToken);
        }
    }
}
