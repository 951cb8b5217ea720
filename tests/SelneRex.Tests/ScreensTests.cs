using System.IO;
using StandIn;
using Xunit;

public class ScreensTests
{
    private static string Do(params string[] actions)
    {
        string screen = "";
        foreach (string action in actions)
        {
            screen = Device.Do(action);
        }
        return screen;
    }

    private const string Codes = "[{\"s50463\": \"Note\", \"s49391\": \"DDT\", \"s49380\": \"Transport\"}, {\"s50463\": \"Note\", \"s49391\": \"INV\", \"s49380\": \"Invoice\"}]";

    /// <summary>
    /// Logs in as a user whose id is the company code that scanned labels carry (after the prefix,
    /// as its token reads); with a job, picks it from the job list and opens its hub from the job
    /// page, as a user does (a job of type s34599 opens ChecklistFragment2).
    /// </summary>
    private static AppHarness Start(int userId = 17, string job = null, string settings = null)
    {
        AppHarness app = new AppHarness();
        File.WriteAllText(Path.Combine(app.DataDir, "users.json"),
            "[{\"user\": \"mario\", \"password\": \"secret\", \"id\": " + userId + ", \"company\": 0, \"name\": \"Mario Rossi\", \"role\": \"s4955\", \"minversion\": \"\"}]");
        app.StartServer();
        app.WriteTable("s50406", Codes);
        if (settings != null)
        {
            app.WriteTable("IMPOSTAZIONI", settings);
        }
        if (job != null)
        {
            app.WriteTable("s60127", job);
        }
        app.StartApp();
        app.Login("mario", "secret", "W1");
        if (job != null)
        {
            Device.Do("tap jobListButton");
            Device.Wait();
            Do("pick ws_itip_listView 0", "tap extrasHubButton");
        }
        return app;
    }

    [Fact]
    public void ChoosersHandTheirPickBackAndPreselectItNextTime()
    {
        using (AppHarness app = Start())
        {
            Assert.Contains("screenResult(2131297018) TextView \"2700\"", Do("tap amountSelectionEntry", "tap radioDemo11"));
            Assert.Contains("radioDemo11(2131297007) RadioButton \"setting100\" checked", Device.Do("tap amountSelectionEntry"));
            Assert.Contains("screenResult(2131297018) TextView \"2700\"", Device.Do("tap BtnBatal"));

            Assert.Contains("screenResult(2131297018) TextView \"2\"", Do("tap numberChoiceEntry", "tap rbMalButton"));
            Assert.Contains("rbMalButton(2131296773) RadioButton \"s26370\" checked", Device.Do("tap numberChoiceEntry"));
            Device.Do("tap exitButton");

            Assert.Contains("screenResult(2131297018) TextView \"s26286\"", Do("tap textChoiceEntry", "tap secondButton"));
            Assert.Contains("secondButton(2131296772) RadioButton \"s26539\" checked", Device.Do("tap textChoiceEntry"));
        }
    }

    [Fact]
    public void CountIsTypedOrScannedAndAForeignLabelIsIgnored()
    {
        using (AppHarness app = Start(7919))
        {
            Assert.DoesNotContain("toast:", Do("tap scanEntryEntry", "tap btnLettura", "scan s17919#99#4"));
            string screen = Do("tap btnLettura", "scan s17919#12");
            Assert.Contains("txtMissioni(2131297011) EditText \"12\"", screen);
            Assert.Contains("toast: s18211", screen);
            Assert.Contains("screenResult(2131297018) TextView \"12\"", Device.Do("tap btnConferma"));

            Assert.Contains("screenResult(2131297018) TextView \"7\"", Do("tap scanEntryEntry", "type txtMissioni 7", "tap btnConferma"));
        }
    }

    [Fact]
    public void ScannedCodesAreListedOnceAndEachIsSent()
    {
        using (AppHarness app = Start())
        {
            Assert.Contains("btnSend(2131296439) Button \"s16760\" disabled", Device.Do("tap scanListEntry"));
            Assert.Contains("toast: s16824", Do("tap btnScan", "scan A-1"));
            Assert.DoesNotContain("toast:", Do("tap btnScan", "scan A-1"));
            string screen = Do("tap btnScan", "scan B-2", "tap btnScan", "scan C-3");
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

    private const string Job = "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s45990\": 120.5, \"s35862\": [{\"s35871\": \"CMP-1\", \"s35887\": \"Pump\", \"s45969\": \"Roof\"}], \"s35915\": ["
        + "{\"s35920\": 1, \"s35933\": \"C\", \"s35948\": \"Delivery 1\", \"s35973\": \"ITEM-1\", \"s36293\": \"s34589\", \"s36781\": \"Milano\", \"s36806\": \"Torino\", "
        + "\"s34943\": [{\"s34949\": 1, \"s34961\": \"LOT-1\", \"s36000\": 3, \"s36016\": 12.5, \"s34973\": \"kg\", \"s35000\": 4}], \"s34866\": [{\"s34872\": \"TR-1\", \"s36781\": \"ACME\", \"s34891\": \"Transfer\", \"s34824\": 9.5}]}, "
        + "{\"s35920\": 2, \"s35933\": \"C\", \"s35948\": \"Delivery 2\", \"s35973\": \"ITEM-2\", \"s34855\": \"s34617\", \"s36293\": \"s34595\", \"s34866\": [{\"s34872\": \"D-7\", \"s45981\": \"sealed\"}]}]}]";

    // The user's role in a job of this type follows the settings: an observer, or with IsFiltered
    // an assignee.
    private const string Observer = "\"IsSorted\": \"S\", ";

    private static AppHarness WithJob(bool assignee = false)
    {
        return Start(17, Job, "[{" + (assignee ? "\"IsFiltered\": \"S\", " : "") + Observer + "\"IsSynced\": \"S\", \"IsHidden\": \"S\"}]");
    }

    [Fact]
    public void ItemDetailPagesThroughTheItemsWithTheirLinesAndDetails()
    {
        using (AppHarness app = WithJob())
        {
            string screen = Device.Do("tap equipmentButton");
            Assert.Contains("s9258Delivery 1s9257s9260s9258Milano", screen);
            Assert.Contains("s15764 | LOT-1", screen);
            Assert.Contains("s12668 | 9.50", screen);
            screen = Device.Do("tap btnNext");
            Assert.Contains("s9749 | Custom", screen);
            Assert.Contains("s12562 | sealed", screen);
            Assert.Contains("Delivery 1", Device.Do("tap btnNext"));
            Assert.Contains("buttonConfirm", Device.Do("tap exitButton"));
        }
    }

    [Fact]
    public void SummarySplitsTheJobAmountOnlyWithinItsTotal()
    {
        using (AppHarness app = WithJob())
        {
            string screen = Device.Do("tap buttonSummary");
            Assert.Contains("row 0: Delivery 1 | s34589", screen);
            Assert.Contains("s50897 | 120.50", screen);
            Assert.Contains("textviewInformazioni(2131296905) TextView \"s23796\"", Do("tap amountButton", "type firstEdit 100", "type secondEdit 30", "tap confirmButton"));
            screen = Do("tap btnAvanti", "type secondEdit 20,5", "tap confirmButton");
            Assert.Contains("s23650 | 100.00", screen);
            Assert.Contains("s23565 | 20.50", screen);

            Assert.Contains("s23716 | 120.50", Do("tap amountButton", "tap allThirdButton"));
        }
    }

    [Fact]
    public void DetailsPageHoldsTheCustomItemsAndHistoryPageTheVisits()
    {
        using (AppHarness app = WithJob(true))
        {
            // The hub shows the details button only under a debugger, so the page opens as the hub opens it.
            FragmentNavigator.Push(new DetailsPageFragment());
            string screen = Device.Do("screen");
            Assert.Contains("row 0: Delivery 2 | ITEM-2", screen);
            Assert.DoesNotContain("Delivery 1", screen);
            Device.Do("tap exitButton");

            app.WriteTable("s1586", "[{\"s1778\": \"2026;1;10;8;30;0\", \"s1800\": \"Visit A\", \"s764\": \"s28487\"}, {\"s1778\": \"2026;1;12;9;0;0\", \"s1800\": \"Visit B\", \"s764\": \"X\", \"s1785\": \"2026;1;12;10;0;0\"}]");
            Device.Do("tap buttonHistory");
            screen = Device.Wait();
            Assert.Contains("| Visit A | s28501", screen);
            Assert.Contains("| Visit B | s28527s28536", screen);
            Assert.Single(app.Received("s1586"));
        }
    }

    private const string HubJob = "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s35915\": ["
        + "{\"s35920\": 1, \"s35933\": \"s35248\", \"s35948\": \"Pickup 1\", \"s35973\": \"ITEM-1\", \"s36159\": \"0612\", "
        + "\"s34943\": [{\"s34949\": 1, \"s34961\": \"LOT-1\", \"s34973\": \"P-1\", \"s34984\": \"Pallet\", \"s35000\": 4, \"s35015\": \"P-2\", \"s35026\": \"Box\"}], "
        + "\"s34866\": [{\"s34872\": \"ORD-1\", \"s45969\": \"ACME\", \"s36781\": \"Milano\", \"s34891\": \"Front\", \"s45981\": \"door\"}, {\"s34872\": \"ORD-2\", \"s45969\": \"Beta\", \"s36781\": \"Roma\"}]}, "
        + "{\"s35920\": 2, \"s35933\": \"C\", \"s35948\": \"Delivery 2\", \"s35973\": \"ITEM-2\"}]}]";

    private static string Settings(string phase)
    {
        return "[{" + Observer + "\"IsConnecting\": \"S\", \"IsConnected\": \"S\", \"CurrentPhase\": \"" + phase + "\", \"IsPinned\": \"S\", \"IsDefault\": \"S\"}]";
    }

    [Fact]
    public void QuantitiesAreEnteredPerRowAndHandedBackToTheHub()
    {
        using (AppHarness app = Start(17, HubJob, Settings("Middle")))
        {
            Assert.Contains("row 0: PALLET | 4", Device.Do("tap buttonQuantities"));
            Assert.Contains("txtOre(2131297020) EditText \"4\"", Device.Do("pick catalogListView 0"));
            Assert.Contains("row 0: PALLET | 7.5", Do("type txtOre 7,5", "tap btnConferma"));
            Assert.Contains("row 1: BOX | 0", Do("pick catalogListView 1", "type txtOre 9", "tap btnAnnulla"));
            Assert.Contains("s54889 | 1", Device.Do("tap confirmButton"));
        }
    }

    [Fact]
    public void SerialScansAreListedOncePerLineAndHandedBack()
    {
        using (AppHarness app = Start(17, HubJob, Settings("Middle")))
        {
            Device.Do("tap buttonSelection");
            foreach (string code in new[] { "SN-1", "SN-1", "SN-2", "SN-3" })
            {
                Do("tap btnScan", "scan " + code);
            }
            string screen = Device.Do("pick listView 0");
            Assert.Contains("row 0: 1 | SN-2", screen);
            Assert.Contains("row 1: 2 | SN-3", screen);
            Assert.Contains("s54943 | 2", Device.Do("tap confirmButton"));
        }
    }

    [Fact]
    public void ReadingsTakeAScannedCountPerOrderAndRefuseAZeroCount()
    {
        using (AppHarness app = Start(8535, HubJob, Settings("Middle")))
        {
            Assert.Contains("row 1: Beta | Roma", Device.Do("tap buttonReadings"));
            Assert.Contains("toast: s19181", Do("pick lswElenco 0", "scan s18535#5"));
            Assert.Contains("toast: s19151", Do("pick lswElenco 1", "scan s18535#0"));
            Assert.Contains("s53345 | 1", Device.Do("tap btnConferma"));
        }
    }

    [Fact]
    public void DocumentFormChecksItsFieldsAndAddsTheDocument()
    {
        using (AppHarness app = Start(17, HubJob, Settings("Middle")))
        {
            Assert.Contains("\"s17268\"", Do("tap buttonMaterials", "tap analisi_avanti", "tap confirmButton"));
            Assert.Contains("dialog ListChoiceDialog", Do("tap btnAvanti", "tap chooseCodeButton"));
            Assert.Contains("noteCodeText(2131296648) TextView \"INVOICE\"", Device.Do("pick listviewFile 1"));
            Assert.Contains("\"s17321\"", Do("type textField n-7", "type dayField 30", "type monthField 2", "tap confirmButton"));
            string screen = Do("tap btnAvanti", "type dayField 3", "tap confirmButton");
            Assert.Contains("row 0: INVOICE | N-7 |", screen);
            Assert.Contains("s54848 | 1", Device.Do("tap analisi_indietro"));
        }
    }

    [Fact]
    public void PhotosAreTakenPerItemAndEachIsSentWithTheJobsReport()
    {
        using (AppHarness app = Start(17, HubJob, Settings("Middle")))
        {
            string[] photos = { AppHarness.Picture("taken0.png"), AppHarness.Picture("taken1.png", 5) };
            Do("tap imagesButton", "tap btnTakePhoto", "tap btnTakePhoto", "photo " + photos[0]);
            Assert.Contains("row 1: image=bitmap 96x96", Do("tap btnTakePhoto", "photo " + photos[1]));
            Assert.DoesNotContain("image=", Device.Do("tap btnNext"));
            Assert.Contains("s53321 | 2", Device.Do("tap confirmButton"));
            Do("tap buttonConfirm", "tap btnConferma", "wait");
            // The report is queued; the next start sends it, with each picture's own bytes.
            app.StartApp();
            Device.Wait();

            string report = File.ReadAllText(Assert.Single(app.Received("s58401")));
            Assert.All(photos, photo => Assert.True(AppHarness.HoldsBytes(report, File.ReadAllBytes(photo))));
        }
    }

    [Fact]
    public void PhotosPageWithNoItemToTieAPhotoToOpensAndIsLeft()
    {
        // Under IsReversed the hub offers photos for an item whose linked item has details; here
        // that item lies in the job's second record, so the page lists no item.
        string job = "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s35915\": [{\"s35920\": 1, \"s35933\": \"s299\", \"s35948\": \"Pickup 1\", \"s35982\": \"K1\"}]}, "
            + "{\"s45791\": \"s34599\", \"s45804\": 2, \"s45822\": \"J-2\", \"s35915\": [{\"s35920\": 2, \"s35933\": \"s35649\", \"s35948\": \"Linked\", \"s35982\": \"K1\", \"s34866\": [{\"s34872\": \"ORD-1\"}]}]}]";
        using (AppHarness app = Start(17, job, "[{" + Observer + "\"IsReversed\": \"S\"}]"))
        {
            Assert.Contains("infoText(2131296543) TextView \"\"", Device.Do("tap imagesButton"));
            string screen = Do("tap btnTakePhoto", "tap btnTakePhoto", "photo " + AppHarness.Picture("taken.png"));
            Assert.DoesNotContain("error", screen);
            Assert.DoesNotContain("row 0:", screen);
            Assert.Contains("imagesButton", Device.Do("tap exitButton"));
        }
    }

    [Fact]
    public void DocumentWizardAddsTheDocumentOnce()
    {
        using (AppHarness app = Start(17, HubJob, Settings("End")))
        {
            Device.Do("tap buttonMaterials");
            for (int i = 0; i < 2; i++)
            {
                Assert.Contains("row 1: s9348 | X-9", Do("tap analisi_avanti", "pick listview1 1", "tap button_salva_sigilli", "type textField x-9", "type dayField 3", "tap continueButton"));
                Device.Do("tap btnSend");
            }
            string screen = Device.Do("screen");
            Assert.Contains("row 0: INVOICE | X-9 |", screen);
            Assert.DoesNotContain("row 1:", screen);
            Assert.DoesNotContain("row 0:", Device.Do("pick analisi_lista 0"));
        }
    }
}
