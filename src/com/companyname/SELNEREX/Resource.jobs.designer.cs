namespace com.companyname.SELNEREX {
	public partial class Resource {
		public partial class Id {
			public const int extrasRecords = 2131296912;
			public const int extrasHubButton = 2131296913;
			public const int extrasBackButton = 2131296914;
			public const int ws_itip_titulo_lbl = 2131296915;
			public const int ws_itip_listView = 2131296916;
			public const int ws_iti_selRoute_cancel_btn = 2131296917;
			public const int label1 = 2131296549;
			public const int label2 = 2131296656;
			public const int label3 = 2131296654;
			public const int label4 = 2131296655;
			public const int label5 = 2131296701;
			public const int label6 = 2131296702;
			public const int label7 = 2131296681;
			public const int label8 = 2131296542;
			public const int label9 = 2131296676;
			public const int label10 = 2131296588;
			public const int label11 = 2131296668;
			public const int label12 = 2131296664;
			public const int label13 = 2131296584;
			public const int label14 = 2131296704;
			public const int label15 = 2131296555;
			public const int label16 = 2131296582;
			public const int label17 = 2131296685;
			public const int codeText = 2131296603;
			public const int nameText = 2131296626;
			public const int startNoteText = 2131296624;
			public const int startDateText = 2131296625;
			public const int endNoteText = 2131296649;
			public const int endDateText = 2131296650;
			public const int piecesText = 2131296640;
			public const int packagesText = 2131296598;
			public const int palletsText = 2131296639;
			public const int addressText = 2131296620;
			public const int cityText = 2131296636;
			public const int provinceText = 2131296632;
			public const int phoneText = 2131296619;
			public const int emailText = 2131296652;
			public const int referenceText = 2131296604;
			public const int amountText = 2131296617;
			public const int minutesText = 2131296644;
			public const int nameRow = 2131296527;
			public const int addressRow = 2131296521;
			public const int cityRow = 2131296534;
			public const int provinceRow = 2131296530;
			public const int phoneRow = 2131296520;
			public const int emailRow = 2131296538;
			public const int referenceRow = 2131296508;
			public const int amountRow = 2131296517;
			public const int minutesRow = 2131296535;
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
			public const int groupText = 2131296697;
			public const int secondLineText = 2131296560;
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
