namespace com.companyname.SELNEREX {
	public partial class Resource {
		public partial class Id {
			public const int extrasRecords = 2131296912;
			public const int extrasHubButton = 2131296913;
			public const int extrasBackButton = 2131296914;
			public const int ws_itip_titulo_lbl = 2131296915;
			public const int ws_itip_listView = 2131296916;
			public const int ws_iti_selRoute_cancel_btn = 2131296917;
			public const int scanLabel1 = 2131296682;
			public const int firstGroupButton = 2131296421;
			public const int secondGroupButton = 2131296437;
			public const int formRefField = 2131296880;
			public const int scanLabel3 = 2131296675;
			public const int savedFormRefLayout = 2131296282;
			public const int scanLabel2 = 2131296674;
			public const int applicationIdText = 2131296637;
			public const int taxOfficeText = 2131296638;
			public const int selectedButton = 2131296386;
			public const int listLayout = 2131296281;
			public const int lstView = 2131296734;
			public const int detailText1 = 2131296918;
			public const int detailText2 = 2131296919;
			public const int detailText3 = 2131296920;
			public const int detailBackButton = 2131296921;
			public const int textViewInfo = 2131296922;
			public const int textAssicurazione = 2131296924;
			public const int MainBar = 2131296925;
			public const int buttonConferma = 2131296926;
			public const int buttonElimina = 2131296927;
			public const int buttonFirma = 2131296928;
			public const int footers = 2131296929;
			public const int buttonRow1 = 2131296276;
			public const int buttonConfirm = 2131296367;
			public const int equipmentButton = 2131296376;
			public const int buttonSummary = 2131296395;
			public const int buttonDocuments = 2131296388;
			public const int buttonRow2 = 2131296277;
			public const int buttonNavigate = 2131296422;
			public const int buttonQuantities = 2131296434;
			public const int buttonSelection = 2131296431;
			public const int buttonMaterials = 2131296379;
			public const int buttonHistory = 2131296380;
			public const int buttonRow3 = 2131296278;
			public const int buttonReadings = 2131296394;
			public const int buttonDetails = 2131296381;
			public const int firstCodeCaption = 2131296683;
			public const int firstTitleText = 2131296642;
			public const int firstLabelCaption = 2131296695;
			public const int firstLabelText = 2131296646;
			public const int secondCodeCaption = 2131296684;
			public const int secondTitleText = 2131296643;
			public const int secondLabelCaption = 2131296696;
			public const int secondLabelText = 2131296647;
			public const int checklistView = 2131296732;
			public const int checklistImagesButton = 2131296392;
			public const int extraButton = 2131296428;
			public const int notesButton = 2131296424;
			public const int statusKindText = 2131296589;
			public const int txtTipoDocAllegato = 2131296930;
			public const int gvAllegati = 2131296931;
			public const int btnCamera = 2131296932;
			public const int btnGallera = 2131296933;
			public const int btnCancella = 2131296934;
			public const int jobListButton = 2131296910;
			public const int jobHubButton = 2131296911;
			public const int array = 2131296999;
			public const int child = 2131296998;
			public const int cover = 2131296997;
			public const int doc_button = 2131296996;
			public const int photo_button = 2131296995;
			public const int video_button = 2131296994;
			public const int step1 = 2131296993;
			public const int step2 = 2131296992;
			public const int step3 = 2131296991;
			public const int step4 = 2131296990;
			public const int step5 = 2131296989;
			public const int step6 = 2131296988;
			public const int step7 = 2131296987;
			public const int step8 = 2131296986;
			public const int step9 = 2131296985;
			public const int step10 = 2131296984;
			public const int scanEntryButton = 2131296983;
		}

		public partial class Layout {
			public const int fragment_extras = 2131493040;
			public const int app_bar_ws_itip = 2131493041;
			public const int row_summary_list = 2131492963;
			public const int fragment_scan = 2131492915;
			public const int row_simple_list = 2131492916;
			public const int fragment_input = 2131492944;
			public const int fragment_detail = 2131493042;
			public const int V2dFinitoDir = 2131493043;
			public const int fragment_job_hub = 2131492985;
			public const int fragment_checklist = 2131492919;
			public const int row_status_list = 2131492918;
			public const int Layout_IdentificazioneDocAllegati = 2131493044;
		}

		public partial class Drawable {
			public const int checked_dot = 2131231010;
		}

		public partial class Style {
			public const int caption_upload_button_sydalor = 2131689472;
		}
	}
}
