#pragma warning disable 1591

namespace com.companyname.SELNEREX {
	public partial class Resource {
		
		public partial class Id {
			public const int allSecondButton = 2131296364;
			public const int allThirdButton = 2131296365;
			public const int allFirstButton = 2131296373;
			public const int confirmButton = 2131296438;
			public const int secondLabel = 2131296540;
			public const int thirdLabel = 2131296541;
			public const int firstLabel = 2131296554;
			public const int headerText = 2131296562;
			public const int labelText1 = 2131296578;
			public const int labelText2 = 2131296579;
			public const int titleText = 2131296700;
			public const int rbNotYetButton = 2131296770;
			public const int rbGoodButton = 2131296771;
			public const int secondButton = 2131296772;
			public const int rbMalButton = 2131296773;
			public const int firstButton = 2131296774;
			public const int secondEdit = 2131296868;
			public const int thirdEdit = 2131296869;
			public const int firstEdit = 2131296870;
			public const int BtnBatal = 2131297000;
			public const int radioDemo1 = 2131297001;
			public const int radioDemo2 = 2131297002;
			public const int radioDemo5 = 2131297003;
			public const int radioDemo6 = 2131297004;
			public const int radioDemo9 = 2131297005;
			public const int radioDemo10 = 2131297006;
			public const int radioDemo11 = 2131297007;
			public const int radioDemo12 = 2131297008;
			public const int textView3 = 2131297009;
			public const int btnLettura = 2131297010;
			public const int txtMissioni = 2131297011;
			public const int txtTitolo = 2131297012;
			public const int amountSelectionEntry = 2131297013;
			public const int numberChoiceEntry = 2131297014;
			public const int textChoiceEntry = 2131297015;
			public const int scanEntryEntry = 2131297016;
			public const int scanListEntry = 2131297017;
			public const int screenResult = 2131297018;
			public const int txtlbSezione = 2131297019;
			public const int txtOre = 2131297020;
			public const int txtTitoloDato = 2131297021;
			public const int txtlbValore = 2131297022;
			public const int txtlbUnita = 2131297023;
			public const int navigationLayout = 2131296283;
			public const int btnPrevious = 2131296377;
			public const int btnNext = 2131296378;
			public const int infoText = 2131296543;
			public const int listView = 2131296749;
			public const int catalogListView = 2131296748;
			public const int btnSend = 2131296439;
			public const int btnScan = 2131296440;
			public const int hintTextId = 2131296577;
			public const int btnTakePhoto = 2131296425;
			public const int btnExternalCamera = 2131296427;
			public const int btnStopWatch = 2131296443;
			public const int previousDayButton = 2131296374;
			public const int nextDayButton = 2131296375;
			public const int imagesButton = 2131296396;
			public const int chooseCodeButton = 2131296445;
			public const int noteCodeText = 2131296648;
			public const int imagesLabel = 2131296574;
			public const int imageCountText = 2131296615;
			public const int numberLabel = 2131296566;
			public const int textLabel = 2131296697;
			public const int dateLabel = 2131296594;
			public const int codeLabel = 2131296556;
			public const int dayField = 2131296865;
			public const int monthField = 2131296871;
			public const int yearField = 2131296857;
			public const int numberField = 2131296866;
			public const int textField = 2131296873;
			public const int txtRiepilogo = 2131297024;
			public const int lnrBarraNavegazione = 2131297025;
			public const int btPrec = 2131297026;
			public const int btSucc = 2131297027;
			public const int lswElenco = 2131297028;
			public const int analisi_intestazione = 2131297029;
			public const int analisi_layout = 2131297030;
			public const int analisi_aggiungi = 2131297031;
			public const int analisi_immagini = 2131297032;
			public const int analisi_impianto = 2131297033;
			public const int analisi_lista = 2131297034;
			public const int analisi_avanti = 2131297035;
			public const int analisi_indietro = 2131297036;
			public const int listviewFile = 2131297037;
			public const int btnDismiss = 2131297038;
			public const int amountButton = 2131297039;
		}
		
		public partial class Layout {
			public const int fragment_amount2 = 2131492920;
			public const int fragment_text_choice = 2131492924;
			public const int fragment_number_choice = 2131492925;
			public const int PesanTishu = 2131493060;
			public const int dgLetturaBarrecode = 2131493061;
			public const int dgInputOreStraordinario = 2131493062;
			public const int fragment_scan_list = 2131492947;
			public const int fragment_scan_selection = 2131492997;
			public const int fragment_catalog = 2131492994;
			public const int fragment_photo_gallery = 2131492989;
			public const int fragment_invoice_form = 2131492993;
			public const int fragment_item_detail = 2131492972;
			public const int frmVerificaAltreMerci = 2131493063;
			public const int dr_fragment_analisi = 2131493064;
			public const int dialog_list_code = 2131493065;
			public const int fragment_page = 2131493066;
		}
	}
}
#pragma warning restore 1591
