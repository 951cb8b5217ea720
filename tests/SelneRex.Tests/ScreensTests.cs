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
}
