using System.IO;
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

    private static string Photo()
    {
        string photo = Path.Combine(Device.DataDir, "picked.png");
        using (FileStream file = File.Create(photo))
        {
            Android.Graphics.Bitmap.CreateBitmap(4, 3, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, file);
        }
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
        using (AppHarness app = this.Start("s50406", Categories))
        {
            this.Do("tap wizardFlowEntry");
            Assert.Contains("s18756", this.Do("tap continueButton"));
            this.Do("tap btnAvanti");
            this.Do("pick SpinnerTipo1 1");
            this.Do("type TextBoxQuantita1 3");
            this.Do("check CheckboxPdcPavimento");
            this.Do("check CheckboxPdcProgetto");
            this.Do("tap continueButton");
            this.Do("tap btnAdd");
            this.Do("photo " + Photo());
            this.Do("tap btnSalva");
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

            app.StartApp();
            Device.Wait();
            Assert.Contains("\"D-1\"", File.ReadAllText(Assert.Single(app.Received("s64186"))));
        }
    }

    [Fact]
    public void TextPickerSendsTheImageReport()
    {
        using (AppHarness app = this.Start("s50406", Categories))
        {
            this.Do("tap textPickerEntry");
            Assert.Contains("dialog NoticeDialog", this.Do("tap button_salva_sigilli"));
            this.Do("tap btnAvanti");
            this.Do("pick listview1 0");
            this.Do("tap button_salva_sigilli");
            this.Do("tap btnSalva");
            this.Do("type editText all fine");
            this.Do("tap continueButton");
            Assert.Contains("all fine", this.Do("tap nextButton"));
            this.Do("tap continueButton");
            Assert.Contains("homeTitle", this.Do("tap continueButton"));

            app.StartApp();
            Device.Wait();
            Assert.Contains("\"X1\"", File.ReadAllText(Assert.Single(app.Received("s7425"))));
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

            app.StartApp();
            Device.Wait();
            Assert.Contains("\"OBJ-7\"", File.ReadAllText(Assert.Single(app.Received("s5319"))));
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

            app.StartApp();
            Device.Wait();
            Assert.Contains("\"CODE-3\"", File.ReadAllText(Assert.Single(app.Received("s51460"))));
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

            app.StartApp();
            Device.Wait();
            Assert.Contains("\"12.5\"", File.ReadAllText(Assert.Single(app.Received("s2404"))));
        }
    }
}
