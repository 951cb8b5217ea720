using System.IO;
using System.Linq;
using StandIn;
using Xunit;
using Xunit.Abstractions;

public class WizardsTests
{
    private readonly ITestOutputHelper output;

    public WizardsTests(ITestOutputHelper output)
    {
        this.output = output;
    }

    private const string Categories = "[{\"s50463\": \"Image\", \"s49391\": \"T1\", \"s49380\": \"Type one\"},"
        + " {\"s50463\": \"Text\", \"s49391\": \"X1\", \"s49380\": \"Text one\"}, {\"s50463\": \"Tag\", \"s49391\": \"G1\", \"s49380\": \"Tag one\"},"
        + " {\"s50463\": \"Note\", \"s49391\": \"N1\", \"s49380\": \"Note one\"}, {\"s50463\": \"Video\", \"s49391\": \"V1\", \"s49380\": \"Video one\"},"
        + " {\"s50463\": \"Document\", \"s49391\": \"D1\", \"s49380\": \"Document one\"}]";

    private static void Restart(AppHarness app)
    {
        app.StartApp();
        Device.Wait();
    }

    private static string Sent(AppHarness app, string command)
    {
        return File.ReadAllText(Assert.Single(app.Received(command)));
    }

    /// <summary>
    /// Adds a picture and returns its file.
    /// </summary>
    private string TakePhoto()
    {
        this.Do("tap btnAdd");
        string photo = AppHarness.Picture("picked.png");
        this.Do("photo " + photo);
        this.Do("tap btnSalva");
        return photo;
    }

    private string Do(string action)
    {
        string screen = Device.Do(action);
        this.output.WriteLine("> " + action + "\n" + screen);
        return screen;
    }

    private AppHarness Start(params string[] tables)
    {
        AppHarness app = new AppHarness();
        app.StartServer();
        for (int i = 0; i < tables.Length; i += 2)
        {
            app.WriteTable(tables[i], tables[i + 1]);
        }
        app.StartApp();
        app.Login("mario", "secret", "W1");
        return app;
    }

    [Fact]
    public void WizardFlowWritesTheStatusReport()
    {
        // The item's third and fourth quantities (s36691, s36611) seed the profile page.
        using (AppHarness app = this.Start("s50406", Categories, "s60127", "[{\"s45791\": \"s34593\", \"s45804\": 1, \"s45822\": \"J-1\","
            + " \"s35915\": [{\"s35920\": 1, \"s35933\": \"C\", \"s35948\": \"Delivery 1\", \"s35973\": \"s19708\", \"s36691\": 3, \"s36611\": 4}]}]"))
        {
            string screen = this.Do("tap wizardFlowEntry");
            Assert.Contains("TextBoxQuantita3(2131296878) EditText \"3\"", screen);
            Assert.Contains("TextBoxQuantita4(2131296879) EditText \"4\"", screen);
            this.Do("type TextBoxQuantita3 0");
            this.Do("type TextBoxQuantita4 0");
            Assert.Contains("s18756", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("pick SpinnerTipo1 1");
            this.Do("type TextBoxQuantita1 3");
            this.Do("check CheckboxPdcPavimento");
            this.Do("check CheckboxPdcProgetto");
            this.Do("tap continueButton");
            this.Do("tap btnAdd");
            string photo = this.TakePhoto();
            Assert.Contains("s1207", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("type textField D-1");
            this.Do("tap continueButton");
            Assert.Contains("D-1", this.Do("tap btnsalvaaltro"));
            this.Do("tap continueButton");
            this.Do("tap btnSalva");
            this.Do("type editText done");
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"D-1\"", Sent(app, "s64186"));
            Assert.True(AppHarness.HoldsBytes(Sent(app, "s64186"), File.ReadAllBytes(photo)));
        }
    }

    [Fact]
    public void TextPickerSendsTheImageReport()
    {
        using (AppHarness app = this.Start("s50406", Categories))
        {
            this.Do("tap textPickerEntry");
            Assert.Contains("dialog DetailDialog", this.Do("tap button_salva_sigilli"));
            this.Do("tap btnAvanti");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            this.Do("tap btnSalva");
            this.Do("type editText all fine");
            this.Do("tap continueButton");
            Assert.Contains("all fine", this.Do("tap nextButton"));
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"X1\"", Sent(app, "s7425"));
        }
    }

    [Fact]
    public void ItemPickerSendsTheAttachment()
    {
        using (AppHarness app = this.Start())
        {
            this.Do("tap itemPickerEntry");
            Assert.Contains("dialog NoticeDialog", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("type pageField1 OBJ-7");
            this.Do("tap continueButton");
            this.Do("pick pageListView 0");
            Assert.Contains("OBJ-7", this.Do("tap nextButton"));
            this.Do("tap continueButton");
            this.Do("tap continueButton");
            this.Do("tap btnSalva");
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"OBJ-7\"", Sent(app, "s5319"));
        }
    }

    [Fact]
    public void AttachmentPickerArchivesTheReport()
    {
        using (AppHarness app = this.Start("s50406", Categories))
        {
            this.Do("tap attachmentPickerEntry");
            this.Do("type pageField1 CODE-3");
            this.Do("type pageField2 V");
            this.Do("tap continueButton");
            this.Do("tap continueButton");
            this.Do("pick pageList 0");
            this.Do("tap continueButton");
            this.Do("tap btnSalva");
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"CODE-3\"", Sent(app, "s51460"));
        }
    }

    [Fact]
    public void ChoiceEditorSendsTheExtendedReport()
    {
        using (AppHarness app = this.Start("s50406", Categories))
        {
            this.Do("tap choiceEditorEntry");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            this.Do("type pageField2 12.5");
            this.Do("tap continueButton");
            this.Do("tap btnAvanti");
            this.Do("type pageField1 Detail");
            this.Do("tap continueButton");
            this.Do("tap btnSalva");
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"12.5\"", Sent(app, "s2404"));
        }
    }

    private const string JobList = "[{\"s62545\": 5, \"s59068\": \"Rossi SpA\", \"s62564\": \"R-5\", \"s62595\": \"Pallets\"}]";

    private const string Document = "{\"s34872\": \"DDT\", \"s34891\": \"N-1\", \"s34904\": \"2026;1;15;0;0;0\", \"s34824\": 10, \"s34836\": 20, \"s45802\": \"s34609\"}";

    /// <summary>
    /// A job the hub opens for its assignee, with one delivery holding the given open documents.
    /// </summary>
    private static string Job(params string[] documents)
    {
        return "[{\"s45791\": \"s34599\", \"s45804\": 1, \"s45822\": \"J-1\", \"s35915\": [{\"s35920\": 1, \"s35933\": \"s281\", \"s35962\": \"S\", \"s35948\": \"Delivery 1\","
            + " \"s34866\": [" + string.Join(", ", documents) + "]}]}]";
    }

    /// <summary>
    /// The settings the document page reads: the wizard or single screen, and which wizard pages show.
    /// </summary>
    private static string Settings(string orientation, string pages)
    {
        return "[{\"CurrentOrientation\": \"" + orientation + "\", \"CurrentTheme\": \"Dark\", \"EndMode\": \"" + pages + "\", \"ActiveMode\": \"" + pages
            + "\", \"PreviousMode\": \"" + pages + "\", \"PendingMode\": \"List\", \"DefaultMode\": \"List\", \"FallbackMode\": \"List\", \"NextMode\": \"" + pages
            + "\", \"CurrentMode\": \"" + pages + "\", \"IsFiltered\": \"S\"}]";
    }

    /// <summary>
    /// Opens the job's hub from the job page and taps its documents button.
    /// </summary>
    private string OpenDocument()
    {
        this.Do("tap extrasHubButton");
        return this.Do("tap buttonDocuments");
    }

    /// <summary>
    /// Ends a document path: the hub shows again, and its exit button goes back to the job page.
    /// </summary>
    private void BackToJob(string action)
    {
        Assert.Contains("buttonDocuments", this.Do(action));
        this.Do("tap exitButton");
    }

    private AppHarness StartWithJob(string job, params string[] tables)
    {
        AppHarness app = this.Start(tables.Concat(new[] { "s58925", JobList, "s60127", job }).ToArray());
        this.Do("tap jobListButton");
        Device.Wait();
        this.Do("pick ws_itip_listView 0");
        return app;
    }

    [Fact]
    public void DocumentWizardFirstModeQueuesTheReport()
    {
        using (AppHarness app = this.StartWithJob(Job(Document), "IMPOSTAZIONI", Settings("Landscape", "Detail")))
        {
            Assert.Contains("Delivery 1", this.OpenDocument());
            this.Do("tap addToPendingButton");
            this.Do("type pageField1 25");
            Assert.Contains("valore_fuori_intervallo", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("type pageField1 15");
            this.Do("tap continueButton");
            this.Do("tap btnAdd");
            this.TakePhoto();
            string photo = this.TakePhoto();
            this.Do("type pageField1 7.5");
            this.Do("tap pageAddButton");
            this.Do("tap continueButton");
            this.Do("type pageField1 Anna");
            this.Do("type signaturePad 1,1 5,5");
            this.Do("tap continueButton");
            this.Do("type editText ok");
            this.Do("tap continueButton");
            this.BackToJob("tap continueButton");

            Restart(app);
            string sent = Sent(app, "s63527");
            Assert.Contains("\"ok\"", sent);
            Assert.Contains("\"Anna\"", sent);
            // The camera pictures arrive with their bytes.
            Assert.True(AppHarness.HoldsBytes(sent, File.ReadAllBytes(photo)));
        }
    }

    [Fact]
    public void DocumentWizardOtherModesQueueTheirReports()
    {
        using (AppHarness app = this.StartWithJob(Job(Document, Document.Replace("N-1", "N-2")), "IMPOSTAZIONI", Settings("Landscape", "List"), "s50406", Categories))
        {
            this.OpenDocument();
            this.Do("pick pageList 0");
            this.Do("tap insertAnotherButton");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            this.Do("type editText second");
            this.Do("tap continueButton");
            this.BackToJob("tap continueButton");
            // The one document left opens at once.
            this.OpenDocument();
            this.Do("tap addButton");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            this.Do("type editText third");
            this.Do("tap continueButton");
            this.BackToJob("tap continueButton");

            Restart(app);
            Assert.Contains("\"D1\"", Sent(app, "s64823"));
            Assert.Contains("\"V1\"", Sent(app, "s63703"));
        }
    }

    [Fact]
    public void DocumentSingleScreensQueueTheirOutcomesAndEachDocumentIsDoneOnce()
    {
        using (AppHarness app = this.StartWithJob(Job(Document, Document.Replace("N-1", "N-2"), Document.Replace("N-1", "N-3")), "IMPOSTAZIONI", Settings("Portrait", "List")))
        {
            Assert.Contains("row 2: DDT N-3", this.OpenDocument());
            this.Do("pick pageList 0");
            this.Do("tap addToPendingButton");
            this.Do("type pageField1 5");
            Assert.Contains("valore_fuori_intervallo", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("type pageField1 12");
            this.Do("type pageField2 Anna");
            this.Do("type signaturePad 1,1 5,5");
            this.BackToJob("tap continueButton");
            string screen = this.OpenDocument();
            Assert.Contains("row 0: DDT N-2", screen);
            Assert.DoesNotContain("N-1", screen);
            this.Do("pick pageList 0");
            this.Do("tap insertAnotherButton");
            this.Do("type pageField1 18");
            this.Do("type pageField3 left at gate");
            this.BackToJob("tap continueButton");
            this.OpenDocument();
            this.Do("tap addButton");
            this.Do("type pageField2 H-2");
            Assert.Contains("buttonDocuments(2131296388) Button \"\" disabled", this.Do("tap continueButton"));
            this.Do("tap exitButton");

            Restart(app);
            Assert.Contains("\"Anna\"", Sent(app, "s63241"));
            Assert.Contains("\"N-2\"", Sent(app, "s57996"));
            Assert.Contains("\"H-2\"", Sent(app, "s63097"));
            // Back on the job, nothing is left open.
            app.Login("mario", "secret", "W1");
            this.Do("tap jobHubButton");
            Assert.DoesNotContain("buttonDocuments", this.Do("tap extrasHubButton"));
        }
    }

    [Fact]
    public void FieldEditorQueuesTheDocumentReport()
    {
        using (AppHarness app = this.Start("IMPOSTAZIONI", Settings("Landscape", "List"), "s50406", Categories))
        {
            this.Do("tap fieldCreateEntry");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            Assert.Contains("s1207", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("type textField DOC-4");
            this.Do("tap continueButton");
            Assert.Contains("DOC-4", this.Do("tap nextButton"));
            this.Do("tap continueButton");
            this.Do("type editText checked");
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            string sent = Sent(app, "s63527");
            Assert.Contains("\"N1\"", sent);
            Assert.Contains("\"DOC-4\"", sent);
        }
    }

    [Fact]
    public void SignaturePageQueuesTheSignature()
    {
        using (AppHarness app = this.Start())
        {
            this.Do("tap signatureEntry");
            this.Do("type signaturePad 1,1 5,5");
            Assert.Contains("nome_firmatario_obbligatorio", this.Do("tap btnOK"));
            this.Do("tap btnAvanti");
            this.Do("type txtFirmaImmagine_NomeFirmatario Anna");
            Assert.Contains("homeTitle", this.Do("tap btnOK"));

            Restart(app);
            Assert.Contains("\"Anna\"", Sent(app, "s2034"));
        }
    }

    [Fact]
    public void SelectionPanelExportsTheApprovedEntry()
    {
        using (AppHarness app = this.Start())
        {
            this.Do("tap selectionPanelDefaultsEntry");
            Assert.Contains("s17619", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("tap btnScan");
            this.Do("scan LOT-42");
            this.Do("wait");
            this.Do("tap continueButton");
            // Back from the last page returns to the approval pass's own scan page.
            string screen = this.Do("tap nextButton");
            Assert.Contains("\"42\"", screen);
            Assert.Contains("pageTitleText(2131296699) TextView \"s41065s32149s32153\"", screen);
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"LOT-42\"", Sent(app, "s52440"));
        }
    }

    [Fact]
    public void SelectionPanelExportsTheReviewedEntryOnceTheLookupAuthorises()
    {
        using (AppHarness app = this.Start())
        {
            // Five fields (the fifth is the code), then the base64 of {"Identifier":"7","Details":{"DateText":"2030-05-01"}}.
            this.Do("tap selectionPanelEntry");
            this.Do("tap btnScan");
            this.Do("scan AAs29758BBs29758CCs29758DDs29758C-9s30824eyJJZGVudGlmaWVyIjoiNyIsIkRldGFpbHMiOnsiRGF0ZVRleHQiOiIyMDMwLTA1LTAxIn19");
            // An invalid code after a good one is refused and leaves the scanned entry as it was.
            this.Do("tap btnScan");
            string screen = this.Do("scan BAD");
            Assert.Contains("toast: s17723", screen);
            Assert.DoesNotContain("toast: s17668", screen);
            this.Do("tap continueButton");
            Assert.Contains("s17619", this.Do("wait"));
            this.Do("tap btnAvanti");
            Directory.CreateDirectory(Path.Combine(app.DataDir, "lookup"));
            File.WriteAllText(Path.Combine(app.DataDir, "lookup", "C-9.json"), "{\"Status\": \"OK\"}");
            this.Do("tap continueButton");
            Assert.Contains("C-9", this.Do("wait"));
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            Restart(app);
            Assert.Contains("\"C-9\"", Sent(app, "s52440"));
        }
    }
}
