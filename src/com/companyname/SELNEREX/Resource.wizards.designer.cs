namespace com.companyname.SELNEREX {
	public partial class Resource {
		public partial class Id {
			public const int insertAnotherButton = 2131296383;
			public const int addButton = 2131296384;
			public const int addToPendingButton = 2131296385;
			public const int linkButton = 2131296391;
			public const int nextButton = 2131296399;
			public const int extraButton = 2131296433;
			public const int speakButton = 2131296457;
			public const int SpinnerTipo1 = 2131296459;
			public const int SpinnerTipo2 = 2131296460;
			public const int SpinnerTipo3 = 2131296461;
			public const int SpinnerTipo4 = 2131296462;
			public const int CheckboxPdcPavimento = 2131296467;
			public const int CheckboxPdcProgetto = 2131296468;
			public const int codeNotice = 2131296539;
			public const int stateLabel1 = 2131296550;
			public const int stateLabel2 = 2131296551;
			public const int stateLabel3 = 2131296552;
			public const int stateLabel4 = 2131296553;
			public const int typeLabel1 = 2131296569;
			public const int typeLabel2 = 2131296570;
			public const int typeLabel3 = 2131296571;
			public const int typeLabel4 = 2131296572;
			public const int quantityLabel1_A = 2131296670;
			public const int quantityLabel2_A = 2131296671;
			public const int quantityLabel3_A = 2131296672;
			public const int quantityLabel4_A = 2131296673;
			public const int itemText = 2131296679;
			public const int quantityLabel1 = 2131296689;
			public const int quantityLabel2 = 2131296690;
			public const int quantityLabel3 = 2131296691;
			public const int quantityLabel4 = 2131296692;
			public const int pageTitleText = 2131296699;
			public const int detailListView = 2131296742;
			public const int pageListView = 2131296747;
			public const int TextBoxQuantita1_A = 2131296859;
			public const int TextBoxQuantita2_A = 2131296860;
			public const int TextBoxQuantita3_A = 2131296861;
			public const int TextBoxQuantita4_A = 2131296862;
			public const int TextBoxQuantita1 = 2131296876;
			public const int TextBoxQuantita2 = 2131296877;
			public const int TextBoxQuantita3 = 2131296878;
			public const int TextBoxQuantita4 = 2131296879;
			public const int editText = 2131296881;
			public const int button_salva_sigilli = 2131297100;
			public const int but_annulla = 2131297101;
			public const int but_sigilli_ce = 2131297102;
			public const int listview1 = 2131297103;
			public const int number_sigilli = 2131297104;
			public const int note_vett = 2131297105;
			public const int btnAdd = 2131297106;
			public const int btnDelete = 2131297107;
			public const int btnBack = 2131297108;
			public const int btnSalva = 2131297109;
			public const int btngalleria = 2131297110;
			public const int btnsalvaaltro = 2131297111;
			public const int lblMessaggio = 2131297112;
			public const int lblHelp = 2131297113;
			public const int lstFoto = 2131297114;
			public const int btnIndietro = 2131297115;
			public const int btnOK = 2131297116;
			public const int txtFirmaImmagine_NomeFirmatario = 2131297117;
			public const int signaturePad = 2131297118;
			public const int stepRow = 2131297119;
			public const int pageInfo = 2131297120;
			public const int pageField1 = 2131297121;
			public const int pageField2 = 2131297122;
			public const int pageField3 = 2131297123;
			public const int pageAddButton = 2131297124;
			public const int pageList = 2131297125;
		}

		public partial class Layout {
			public const int row_button_list = 2131492931;
			public const int fragment_document = 2131492978;
			public const int fragment_scan_entry = 2131492998;
			public const int fragment_code_entry = 2131493001;
			public const int fragment_text_entry = 2131493005;
			public const int fragment_date_input = 2131493007;
			public const int fragment_settings = 2131493008;
			public const int fragment_review = 2131493009;
			public const int fragment_item_id_picker = 2131493014;
			public const int fragment_item_picker = 2131493016;
			public const int modal_sigilli = 2131493080;
			public const int aggiungi_info = 2131493081;
			public const int Layout_FirmaImmagine = 2131493082;
			public const int fragment_wizard_page = 2131493083;
		}
	}
}
