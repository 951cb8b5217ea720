using StandIn;
using Xunit;

public class ListsTests
{
    private static string OpenList(AppHarness app, string entry)
    {
        app.Login("mario", "secret", "W1");
        Device.Do("tap " + entry);
        return Device.Wait();
    }

    [Theory]
    [InlineData("itemListEntry", "s52301", "{\"s52514\":\"D-100\",\"s53158\":\"Verdi\",\"s52902\":\"Via Roma 1\",\"s49273\":\"3\"}", "row 0: D-100 | Via Roma 1 | 3 |")]
    [InlineData("recordListEntry", "s7663", "{\"s7749\":\"OP-7\",\"s60941\":\"Neri\"}", "row 0: OP-7 |")]
    [InlineData("waybillListEntry", "s53879", "{\"s54119\":\"WB-9\"}", "row 0: WB-9 |")]
    [InlineData("recordItemsEntry", "s6865", "{\"s5823\":\"Bolt M8\",\"s4754\":\"A3\"}", "row 0: Bolt M8 | A3 |")]
    [InlineData("codeItemsEntry", "s62792", "{\"s62024\":\"Pallet\",\"s63010\":\"2\"}", "row 0: Pallet | 2")]
    [InlineData("taskListEntry", "s1739", "{\"s1853\":\"Check the gate\",\"s2024\":\"S\"}", "Check the gate")]
    [InlineData("documentListEntry", "s7542", "{\"s7813\":\"Manual\",\"s7807\":\"manual.pdf\"}", "Manual | manual.pdf")]
    [InlineData("fileListEntry", "s4396", "{\"s61100\":\"Plan\",\"s61123\":\"plan.dwg\"}", "Plan | plan.dwg")]
    [InlineData("projectListEntry", "s5941", "{\"s4195\":\"Roof\",\"s4166\":\"P-1\",\"s60731\":\"4\"}", "Roof")]
    public void EachListShowsTheRowsOfItsTable(string entry, string command, string row, string shown)
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable(command, "[" + row + "]");
            app.StartApp();

            string screen = OpenList(app, entry);

            Assert.Contains("listPageTitle(2131297271) TextView \"" + command + "\"", screen);
            Assert.Contains(shown, screen);
            Assert.Single(app.Received(command));
        }
    }

    // The lists of what the app holds after login: the job's records, the login lists, the settings.
    [Theory]
    [InlineData("jobScheduleEntry", "row 0: J-1 | image=qrmini")]
    [InlineData("jobItemsEntry", "ITEM-1 | Delivery 1")]
    [InlineData("contactListEntry", "+39 011 555 0101 | S12353 | MARIO ROSSI")]
    [InlineData("contactStatusEntry", "row 0: MARIO ROSSI | +39 011 555 0101")]
    [InlineData("codeListEntry", "row 0: DELIVERY NOTES | SCANNED COPIES")]
    [InlineData("linkListEntry", "row 0: DEPOT | S12353")]
    [InlineData("countListEntry", "row 0: PALLETS | EUR 80X120")]
    [InlineData("settingListEntry", "IsMuted | True")]
    public void EachListOfHeldDataShowsItsRows(string entry, string shown)
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("IMPOSTAZIONI", "[{\"ISMUTED\": \"S\"}]");
            app.StartApp();

            Assert.Contains(shown, OpenList(app, entry));
        }
    }

    [Fact]
    public void JobRecordsListEachRecordWithItsItemsUnderIt()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("s60127", "[{\"s45791\": \"s34593\", \"s45804\": 1, \"s45838\": \"Via Roma 1\", \"s35915\": [{\"s35920\": 1, \"s35948\": \"Box A\"}, {\"s35920\": 2, \"s35948\": \"Box B\"}]}, "
                + "{\"s45791\": \"s34593\", \"s45804\": 2, \"s45838\": \"Via Po 2\", \"s35915\": [{\"s35920\": 1, \"s35948\": \"Crate C\"}]}]");
            app.StartApp();

            Assert.Matches(@"row 0: [^\n]*Via Roma 1[^\n]*\n *row 1: [^\n]*Box A[^\n]*\n *row 2: [^\n]*Box B[^\n]*\n *row 3: [^\n]*Via Po 2[^\n]*\n *row 4: [^\n]*Crate C", OpenList(app, "jobRecordsEntry"));
            Assert.Contains("homeTitle", Device.Do("tap exitButton"));
        }
    }

    [Fact]
    public void AListWithoutServerShowsTheConnectionError()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();
            app.Login("mario", "secret", "W1");
            app.Dispose();

            Device.Do("tap recordListEntry");
            Assert.Contains("dialog NoticeDialog", Device.Wait());
        }
    }

    [Fact]
    public void ATaskOpensWithItsWholeText()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("s1739", "[{\"s1853\":\"" + new string('x', 120) + "\"}]");
            app.StartApp();
            OpenList(app, "taskListEntry");

            string screen = Device.Do("pick listPage 0");
            Assert.Contains("txtInformazione(2131297250) TextView \"" + new string('x', 120) + "\"", screen);
            Assert.DoesNotContain("dialog MessageDialog", Device.Do("tap btnDismiss"));
        }
    }

    [Fact]
    public void AMessageIsConfirmedWithANote()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.WriteTable("s2980", "[{\"s1105\":\"41\",\"s3055\":\"Call the depot\"}]");
            app.StartApp();
            OpenList(app, "messageListEntry");

            Assert.Contains("dialog MessageDialogFragment", Device.Do("pick listPage 0"));
            Assert.Contains("s3271", Device.Do("tap SWRapportino_Btn_R"));
            Device.Do("tap btnAvanti");
            Device.Do("type SWRapportino_Etx done");
            Assert.DoesNotContain("MessageDialogFragment", Device.Do("tap SWRapportino_Btn_R"));
            Assert.Single(app.Received("s1520"));
            Assert.Contains("done", System.IO.File.ReadAllText(Assert.Single(app.Received("s3554"))));
        }
    }

    [Fact]
    public void TheDailyReportNeedsATextAndIsQueuedWhenTheServerIsDown()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();
            app.Login("mario", "secret", "W1");

            Assert.Contains("dialog InputDialogFragment", Device.Do("tap reportEntry"));
            Assert.Contains("s12762", Device.Do("tap SWRapportino_Btn_R"));
            Device.Do("tap btnAvanti");
            Device.Do("type SWRapportino_Etx worked 8 hours");
            app.Dispose();
            Assert.DoesNotContain("InputDialogFragment", Device.Do("tap SWRapportino_Btn_R"));
            Assert.Single(System.IO.Directory.GetFiles(Device.DataDir, "*" + StringResources.Lookup(1410)));
        }
    }

    [Fact]
    public void TheReportTakesASiteNoteFromTheLinkList()
    {
        using (AppHarness app = new AppHarness())
        {
            app.StartServer();
            app.StartApp();
            app.Login("mario", "secret", "W1");
            Device.Do("tap reportEntry");

            Assert.Contains("+39 011 555 0199", Device.Do("tap SWRapportino_Btn_List"));
            Assert.Contains("SWRapportino_Etx(2131297255) EditText \"Gate 3\"", Device.Do("pick listviewFile 0"));
        }
    }
}
