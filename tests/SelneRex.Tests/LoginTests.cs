using System.IO;
using System.Linq;
using StandIn;
using Xunit;

public class LoginTests
{
    [Fact]
    public void LauncherOpensTheLoginPage()
    {
        using (AppHarness app = new AppHarness())
        {
            string screen = app.StartApp();

            Assert.Contains("activity MainActivity", screen);
            Assert.Contains("userField(2131296864) EditText", screen);
            Assert.Contains("passwordField(2131296882) EditText", screen);
            Assert.Contains("warehouseField(2131296874) EditText", screen);
        }
    }

    [Fact]
    public void NewDeviceShowsTheDisclosureOnce()
    {
        using (AppHarness app = new AppHarness())
        {
            string screen = app.Launch();

            Assert.Contains("headingText(2131296698) TextView", screen);
            Assert.Contains("messageText(2131296686) TextView", screen);
            Assert.Contains("continueButton(2131296366) Button", screen);
            Assert.Contains("userField(2131296864) EditText", Device.Do("tap continueButton"));
            screen = app.Launch();
            Assert.Contains("activity MainActivity", screen);
            Assert.Contains("userField(2131296864) EditText", screen);
        }
    }

    [Fact]
    public void EmptyFieldsWarnAndExitAsksFirst()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartApp();

            Assert.Contains("toast: s4854", Device.Do("tap 2131296362"));
            string screen = Device.Do("tap 2131296390");
            Assert.Contains("dialog TwoChoiceDialog", screen);
            Assert.Contains("textviewInformazioni(2131296905) TextView \"s6076\"", screen);
            Assert.False(Device.Ended);
            Device.Do("tap btnConferma");
            Assert.True(Device.Ended);
        }
    }

    [Fact]
    public void OperatorReachesHomeAndIsRememberedAtTheNextStart()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();

            string screen = app.Login("mario", "secret", "W1");

            Assert.Contains("homeTitle(2131296900) TextView \"Mario Rossi\"", screen);
            Assert.Single(app.Received("s60127"));
            Assert.True(File.Exists(Path.Combine(Device.DataDir, StringResources.Lookup(48180))));
            Assert.True(File.Exists(Path.Combine(Device.DataDir, StringResources.Lookup(60327))));
            Assert.Equal("J-1", AppState2.GetFirstRecord().Code);

            screen = app.StartApp();
            Assert.Contains("userField(2131296864) EditText \"mario\"", screen);
            // The password is not kept on the device.
            Assert.Contains("passwordField(2131296882) EditText \"\"", screen);
        }
    }

    [Fact]
    public void SupervisorReachesTheDashboard()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();

            string screen = app.Login("anna", "boss", "W1");

            Assert.Contains("homeTitle(2131296900) TextView \"Anna Bianchi\"", screen);
            Assert.IsType<DashboardFragment>(Device.TopActivity.FragmentManager.Fragments.Last());
        }
    }

    [Fact]
    public void WrongPasswordIsRefusedOnTheLoginPage()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();

            string screen = app.Login("mario", "wrong", "W1");

            Assert.Contains("toast: " + StringResources.Lookup(59629), screen);
            Assert.Contains("loginButton(2131296362)", screen);
            Assert.Empty(app.Received("s50406"));
        }
    }

    [Fact]
    public void StoppedServerShowsTheConnectionError()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartApp();

            string screen = app.Login("mario", "secret", "W1");

            Assert.Contains("dialog NoticeDialog", screen);
            Assert.Contains("\"errore_connessione\"", screen);
            Assert.Contains("loginButton(2131296362)", screen);
        }
    }

    [Fact]
    public void TooOldAppIsSentToTheUpdateWhenTheSettingsSaySo()
    {
        using (AppHarness app = new AppHarness())
        {
            File.WriteAllText(Path.Combine(app.DataDir, "users.json"),
                "[{\"user\": \"mario\", \"password\": \"secret\", \"id\": 17, \"company\": 0, \"name\": \"Mario\", \"role\": \"s4955\", \"minversion\": \"9.0\"}]");
            app.WriteTable("IMPOSTAZIONI", "[{\"ACTIVEVIEW\": \"Detail\"}]");
            app.StartServer();
            app.StartApp();
            string screen = app.Login("mario", "secret", "W1");

            Assert.Contains("dialog ConfirmDialogFragment", screen);
            Assert.Contains("\"s59664\"", screen);
            Assert.Contains("intent: action=s5022 uri=s4959", screen);
            Assert.Contains("loginButton(2131296362)", screen);
            Assert.Empty(app.Received("s56353"));
        }
    }

    [Fact]
    public void AnAnswerCutShortInAStoredBlockFails()
    {
        // A final stored block (header bits 1, 010) that says 10 bytes and holds 4.
        int length = 10 ^ 61103;
        byte[] answer = { 0x05, (byte)length, (byte)(length >> 8), 1, 2, 3, 4 };

        Assert.Throws<EndOfStreamException>(() => InflateHelper.CopyStream(new MemoryStream(answer), new MemoryStream()));
    }

    [Fact]
    public void ARequestKeepsEachRowOnce()
    {
        RecordBuilder builder = new RecordBuilder("s1", "one");
        builder.FlushPayload();
        builder.Serialize();
        RecordReader reader = new RecordReader(builder.Serialize());

        Assert.True(reader.ReadNextBlock());
        Assert.False(reader.ReadNextBlock());
    }
}
