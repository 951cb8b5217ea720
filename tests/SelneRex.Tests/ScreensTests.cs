using System.IO;
using StandIn;
using Xunit;

public class ScreensTests
{
    private static AppHarness LoggedIn(string user = "mario")
    {
        AppHarness app = new AppHarness();
        if (user != "mario")
        {
            // Scanned counts carry the company code after the prefix, as the prefix token reads it.
            File.WriteAllText(Path.Combine(app.DataDir, "users.json"),
                "[{\"user\": \"" + user + "\", \"password\": \"secret\", \"id\": 7919, \"company\": 0, \"name\": \"Luca\", \"role\": \"s4955\", \"minversion\": \"\"}]");
        }
        app.StartServer();
        app.StartApp();
        app.Login(user, "secret", "W1");
        return app;
    }

    [Fact]
    public void ChoosersHandTheirPickBackAndPreselectItNextTime()
    {
        using (AppHarness app = LoggedIn())
        {
            Device.Do("tap amountSelectionEntry");
            Assert.Contains("screenResult(2131297018) TextView \"2700\"", Device.Do("tap radioDemo11"));
            Assert.Contains("radioDemo11(2131297007) RadioButton \"setting100\" checked", Device.Do("tap amountSelectionEntry"));
            Assert.Contains("screenResult(2131297018) TextView \"2700\"", Device.Do("tap BtnBatal"));

            Device.Do("tap numberChoiceEntry");
            Assert.Contains("screenResult(2131297018) TextView \"2\"", Device.Do("tap rbMalButton"));
            Assert.Contains("rbMalButton(2131296773) RadioButton \"s26370\" checked", Device.Do("tap numberChoiceEntry"));
            Device.Do("tap exitButton");

            Device.Do("tap textChoiceEntry");
            Assert.Contains("screenResult(2131297018) TextView \"s26286\"", Device.Do("tap secondButton"));
            Assert.Contains("secondButton(2131296772) RadioButton \"s26539\" checked", Device.Do("tap textChoiceEntry"));
        }
    }

    [Fact]
    public void CountIsTypedOrScannedAndAForeignLabelIsIgnored()
    {
        using (AppHarness app = LoggedIn("luca"))
        {
            Device.Do("tap scanEntryEntry");
            Device.Do("tap btnLettura");
            Assert.DoesNotContain("toast:", Device.Do("scan s17919#99#4"));
            Device.Do("tap btnLettura");
            string screen = Device.Do("scan s17919#12");
            Assert.Contains("txtMissioni(2131297011) EditText \"12\"", screen);
            Assert.Contains("toast: s18211", screen);
            Assert.Contains("screenResult(2131297018) TextView \"12\"", Device.Do("tap btnConferma"));

            Device.Do("tap scanEntryEntry");
            Device.Do("type txtMissioni 7");
            Assert.Contains("screenResult(2131297018) TextView \"7\"", Device.Do("tap btnConferma"));
        }
    }

    [Fact]
    public void ScannedCodesAreListedOnceAndEachIsSent()
    {
        using (AppHarness app = LoggedIn())
        {
            Assert.Contains("btnSend(2131296439) Button \"s16760\" disabled", Device.Do("tap scanListEntry"));
            Device.Do("tap btnScan");
            Assert.Contains("toast: s16824", Device.Do("scan A-1"));
            Device.Do("tap btnScan");
            Assert.DoesNotContain("toast:", Device.Do("scan A-1"));
            Device.Do("tap btnScan");
            Device.Do("scan B-2");
            Device.Do("tap btnScan");
            string screen = Device.Do("scan C-3");
            Assert.Contains("row 2: 3 | C-3", screen);
            Assert.DoesNotContain("hintTextId", screen);

            Assert.DoesNotContain("| A-1", Device.Do("pick listView 0"));
            Assert.Contains("homeTitle", Device.Do("tap btnSend"));
            Device.Wait();
            string[] sent = app.Received("s2507");
            Assert.Equal(2, sent.Length);
            Assert.Contains("B-2", File.ReadAllText(sent[0]) + File.ReadAllText(sent[1]));
            Assert.Contains("C-3", File.ReadAllText(sent[0]) + File.ReadAllText(sent[1]));
        }
    }

    private const string Job = "[{\"s45791\": \"s34593\", \"s45804\": 1, \"s45822\": \"J-1\", \"s45990\": 120.5, \"s35862\": [{\"s35871\": \"CMP-1\", \"s35887\": \"Pump\", \"s45969\": \"Roof\"}], \"s35915\": ["
        + "{\"s35920\": 1, \"s35933\": \"C\", \"s35948\": \"Delivery 1\", \"s35973\": \"ITEM-1\", \"s36293\": \"s34589\", \"s36781\": \"Milano\", \"s36806\": \"Torino\", "
        + "\"s34943\": [{\"s34949\": 1, \"s34961\": \"LOT-1\", \"s36000\": 3, \"s36016\": 12.5, \"s34973\": \"kg\", \"s35000\": 4}], \"s34866\": [{\"s34872\": \"TR-1\", \"s36781\": \"ACME\", \"s34891\": \"Transfer\", \"s34824\": 9.5}]}, "
        + "{\"s35920\": 2, \"s35933\": \"C\", \"s35948\": \"Delivery 2\", \"s35973\": \"ITEM-2\", \"s34855\": \"s34617\", \"s36293\": \"s34595\", \"s34866\": [{\"s34872\": \"D-7\", \"s45981\": \"sealed\"}]}]}]";

    private static AppHarness WithJob()
    {
        AppHarness app = new AppHarness();
        app.StartServer();
        app.WriteTable("s60127", Job);
        app.StartApp();
        app.Login("mario", "secret", "W1");
        return app;
    }

    [Fact]
    public void ItemDetailPagesThroughTheItemsWithTheirLinesAndDetails()
    {
        using (AppHarness app = WithJob())
        {
            FragmentNavigator.Push(new ItemDetailFragment());
            string screen = Device.Do("screen");
            Assert.Contains("s9258Delivery 1s9257s9260s9258Milano", screen);
            Assert.Contains("s15764 | LOT-1", screen);
            Assert.Contains("s12668 | 9.50", screen);
            screen = Device.Do("tap btnNext");
            Assert.Contains("s9749 | Custom", screen);
            Assert.Contains("s12562 | sealed", screen);
            Assert.Contains("Delivery 1", Device.Do("tap btnNext"));
            Assert.Contains("homeTitle", Device.Do("tap exitButton"));
        }
    }

    [Fact]
    public void SummarySplitsTheJobAmountOnlyWithinItsTotal()
    {
        using (AppHarness app = WithJob())
        {
            FragmentNavigator.Push(new SummaryPageFragment());
            string screen = Device.Do("screen");
            Assert.Contains("row 0: Delivery 1 | s34589", screen);
            Assert.Contains("s50897 | 120.50", screen);
            Device.Do("tap amountButton");
            Device.Do("type firstEdit 100");
            Device.Do("type secondEdit 30");
            Assert.Contains("textviewInformazioni(2131296905) TextView \"s23796\"", Device.Do("tap confirmButton"));
            Device.Do("tap btnAvanti");
            Device.Do("type secondEdit 20,5");
            screen = Device.Do("tap confirmButton");
            Assert.Contains("s23650 | 100.00", screen);
            Assert.Contains("s23565 | 20.50", screen);

            Device.Do("tap amountButton");
            Assert.Contains("s23716 | 120.50", Device.Do("tap allThirdButton"));
        }
    }

    [Fact]
    public void DetailsPageHoldsTheCustomItemsAndHistoryPageTheVisits()
    {
        using (AppHarness app = WithJob())
        {
            FragmentNavigator.Push(new DetailsPageFragment());
            string screen = Device.Do("screen");
            Assert.Contains("row 0: Delivery 2 | ITEM-2", screen);
            Assert.DoesNotContain("Delivery 1", screen);
            Device.Do("tap exitButton");

            app.WriteTable("s1586", "[{\"s1778\": \"2026;1;10;8;30;0\", \"s1800\": \"Visit A\", \"s764\": \"s28487\"}, {\"s1778\": \"2026;1;12;9;0;0\", \"s1800\": \"Visit B\", \"s764\": \"X\", \"s1785\": \"2026;1;12;10;0;0\"}]");
            FragmentNavigator.Push(new HistoryPageFragment());
            screen = Device.Wait();
            Assert.Contains("| Visit A | s28501", screen);
            Assert.Contains("| Visit B | s28527s28536", screen);
            Assert.Single(app.Received("s1586"));
        }
    }
}
