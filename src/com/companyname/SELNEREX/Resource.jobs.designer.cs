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
			public const int firstButton = 2131296421;
			public const int secondButton = 2131296437;
			public const int formRefField = 2131296880;
			public const int scanLabel3 = 2131296675;
			public const int btnScan = 2131296440;
			public const int savedFormRefLayout = 2131296282;
			public const int scanLabel2 = 2131296674;
			public const int applicationIdText = 2131296637;
			public const int taxOfficeText = 2131296638;
			public const int selectedButton = 2131296386;
			public const int listLayout = 2131296281;
			public const int lstView = 2131296734;
			public const int editText = 2131296881;
			public const int speakButton = 2131296457;
			public const int confirmButton = 2131296438;
			public const int detailText1 = 2131296918;
			public const int detailText2 = 2131296919;
			public const int detailText3 = 2131296920;
			public const int detailBackButton = 2131296921;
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
		}

		public partial class Drawable {
			public const int checked_dot = 2131231010;
		}

		public partial class Style {
			public const int caption_upload_button_sydalor = 2131689472;
		}
	}
}
