using System;
using System.IO;
using System.Linq;
using System.Threading;
using StandIn;
using Xunit;

public class ServicesTests
{
    [Fact]
    public void TimerSendsTheKeepAlivesAndQueuesThePositionFromTheGps()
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
            }
            finally
            {
                BackgroundServices.Period = TimeSpan.FromMinutes(1);
            }

            foreach (string command in new[] { "s2850", "s50217", "s1329" })
            {
                Assert.NotEmpty(app.Received(command));
            }
            Assert.Contains(app.Received("s912"), f => File.ReadAllText(f).Contains("\"S972\": \"45.07\""));
            Assert.Equal(45.07m, AppState.CurrentLatitude);
            Assert.NotEmpty(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(6839)));
            Assert.Contains(Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(592)), f => File.ReadAllText(f).Contains("7.68"));
        }
    }
}
