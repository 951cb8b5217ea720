using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandIn;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void TimerWaitsForTheLoginThenSendsTheUsersRecordsWithThePositionFromTheGps()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            BackgroundServices.Period = TimeSpan.FromMilliseconds(400);
            try
            {
                app.StartApp();
                Device.Do("gps 45.07 7.68 5");
                Thread.Sleep(500);
                Device.Wait();
                Assert.Empty(Directory.GetFiles(Path.Combine(app.DataDir, "received")));
                app.Login("mario", "secret", "W1");
                Thread.Sleep(500);
                Device.Wait();
            }
            finally
            {
                BackgroundServices.Period = TimeSpan.FromMinutes(1);
            }

            Assert.EndsWith("-s51018.json", Directory.GetFiles(Path.Combine(app.DataDir, "received")).Min());
            // Each record carries the logged-in user under its own key.
            foreach (string[] sent in new[] { new[] { "s2850", "S2886" }, new[] { "s50217", "S50243" }, new[] { "s1329", "S1380" } })
            {
                Assert.Contains(app.Received(sent[0]), f => File.ReadAllText(f).Contains("\"" + sent[1] + "\": \"17\""));
            }
            Assert.Contains(app.Received("s912"), f => File.ReadAllText(f).Contains("\"S972\": \"45.07\"") && File.ReadAllText(f).Contains("\"S949\": \"17\""));
            // The snapshots are queued; the queue uploader may have sent them already.
            Assert.NotEmpty(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(6839)).Concat(app.Received("s6708")));
            Assert.Contains(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(592)).Concat(app.Received("s442")), f => File.ReadAllText(f).Contains("7.68"));
        }
    }

    [Fact]
    public void HomeShowsTheServerMessageAndTheServicePageShowsEachFetchedValueAndCheck()
    {
        using (AppHarness app = new AppHarness())
        {
            app.WriteTable("s58849", "[{\"s58915\": \"s100\"}]");
            app.WriteTable("s163", "[{\"s220\": 3, \"s239\": \"s101\", \"s260\": \"s102\"}]");
            app.WriteTable("s7992", "[{\"s8155\": 2, \"s8158\": \"s103\", \"s8160\": 1}]");
            app.WriteTable("s56617", "[{\"s55226\": 4, \"s55287\": 9}]");
            app.WriteTable("s610", "[{\"s723\": 640, \"s728\": 480}]");
            app.WriteTable("s5450", "[{\"s4239\": [{\"s1\": 1}]}]");
            app.WriteTable("s782", "[{\"s899\": 12}]");
            app.WriteTable("s64366", "[{\"s63363\": 5}]");
            app.WriteTable("s60188", "[{\"s58633\": 7}]");
            app.WriteTable("s56464", "[{\"s54906\": \"s104\", \"s54723\": 2}]");
            app.WriteTable("s7849", "[{\"s8093\": \"s105\", \"s5673\": \"S\"}]");
            app.WriteTable("s6211", "[{\"s6297\": 1, \"s6324\": 2.5, \"s6300\": 6}]");
            app.WriteTable("s52114", "[{\"s52162\": \"W1\", \"s52159\": \"s106\"}]");
            app.WriteTable("s65050", "[{\"s65213\": \"\"}]");
            app.WriteTable("s58475", "[{\"s58166\": \"S\"}]");
            app.WriteTable("s61738", "[{\"s52185\": \"S\"}]");
            Assert.Contains("serverMessage(2131297401) TextView \"s100\"", LogIn(app));

            Device.Do("tap servicesButton");
            string screen = Device.Wait();

            Assert.Contains("profileRow(2131297403) TextView \"3 |  | s101 | s102\"", screen);
            Assert.Contains("statusRow(2131297404) TextView \"2 | s103 | 1\"", screen);
            Assert.Contains("headerRow(2131297405) TextView \" | 4 | 0 | 0 | 0 | 0 | 0 | 0 | 0 | 0 | 0 | 0 | 0 | 9\"", screen);
            Assert.Contains("dimensionsRow(2131297406) TextView \"640 | 480\"", screen);
            Assert.Matches("configRow\\(2131297407\\) TextView \"[1-9][0-9]*\"", screen);
            Assert.Contains("countRow(2131297408) TextView \"12\"", screen);
            Assert.Contains("count2Row(2131297409) TextView \"5\"", screen);
            Assert.Contains("sessionRow(2131297410) TextView \"7\"", screen);
            Assert.Contains("detailRow(2131297411) TextView \"s104 | 2 |  | 0 | 0\"", screen);
            Assert.Contains("detailRecordRow(2131297412) TextView \"s105 |", screen);
            Assert.Contains("| S | N\"", screen);
            Assert.Contains("importRow(2131297413) TextView \"2.5 | 6 |", screen);
            Assert.Contains("updateRow(2131297414) TextView \"S\"", screen);
            Assert.Equal("s106", Device.App.GetSharedPreferences("W1", Android.Content.FileCreationMode.Private).GetString(StringResources.Lookup(52159), null));
            Assert.Contains("statusCheckRow(2131297415) TextView \"N | S\"", screen);
            Assert.Contains("authorizationRow(2131297416) TextView \"S\"", screen);

            Device.Do("type serviceCode 42");
            Device.Do("tap authCheckButton");
            Assert.Contains("authCheckRow(2131297419) TextView \"S\"", Device.Wait());
            Assert.Contains("\"S61844\": \"42\"", File.ReadAllText(app.Received("s61738").Single()));
        }
    }

    [Fact]
    public void ServicePageSendsActivityDataAndQueuesAPickedPhoto()
    {
        using (AppHarness app = new AppHarness())
        {
            LogIn(app);
            Device.Do("tap servicesButton");
            Device.Do("type serviceNote s107");
            Device.Do("tap activityButton");
            Device.Do("tap photoButton");
            Device.Do("photo " + AppHarness.Picture("picked.png"));
            Device.Wait();

            Assert.Contains("\"S52830\": \"s107\"", File.ReadAllText(app.Received("s52765").Single()));
            Assert.Single(Directory.GetFiles(Device.DataDir, StringResources.Lookup(134) + "*" + StringResources.Lookup(145)).Concat(app.Received("s2034")));
        }
    }

    [Fact]
    public void APickedFileThatIsNoPictureIsWarnedOfAndNotSent()
    {
        using (AppHarness app = new AppHarness())
        {
            LogIn(app);
            Device.Do("tap servicesButton");
            Device.Do("tap photoButton");
            string file = Path.Combine(Device.DataDir, "notes.txt");
            File.WriteAllText(file, "no picture");

            Assert.Contains("toast: adialog_downloaded_images_folder_problem", Device.Do("photo " + file));
            Device.Wait();
            Assert.Empty(Directory.GetFiles(Device.DataDir, StringResources.Lookup(134) + "*" + StringResources.Lookup(145)).Concat(app.Received("s2034")));
            Assert.Contains("homeTitle", Device.Do("tap exitButton"));
        }
    }

    [Fact]
    public void WhenTheServerStopsRowsStayEmptyAndActivityDataIsQueued()
    {
        using (AppHarness app = new AppHarness())
        {
            LogIn(app);
            app.Dispose();
            Device.Do("tap servicesButton");
            Device.Do("tap activityButton");
            string screen = Device.Wait();

            Assert.Contains("sessionRow(2131297410) TextView \"\"", screen);
            Assert.Contains("updateRow(2131297414) TextView \"\"", screen);
            Assert.Single(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(50207)));
        }
    }

    private static string LogIn(AppHarness app)
    {
        app.StartServer();
        app.StartApp();
        return app.Login("mario", "secret", "W1");
    }

    [Fact]
    public void VehicleChecklistFromTheServicePageIsSentWithTheUser()
    {
        using (AppHarness app = new AppHarness())
        {
            app.WriteTable("s49557", "[{\"s49660\": \"Brakes\", \"s49829\": \"B-1\", \"s49708\": \"S\", \"s49920\": \"S\", \"s49841\": [{\"s49660\": \"TR1\"}]}]");
            app.WriteTable("IMPOSTAZIONI", "[{\"ChecklistSettings\": \"Tractor\", \"StartChecklist\": \"TR1\"}]");
            LogIn(app);
            Device.Do("tap servicesButton");

            Assert.Contains("row 0: image=statusIcon3 | s28415 | B-1", Device.Do("tap checklistButton"));
            Device.Do("pick checklistView 0");
            Device.Do("tap btnSend");
            Device.Do("tap btnConferma");
            Device.Wait();

            string sent = File.ReadAllText(Assert.Single(app.Received("s55118")));
            Assert.Contains("Mario Rossi", sent);
            Assert.Contains("BRAKES", sent);
        }
    }
}
