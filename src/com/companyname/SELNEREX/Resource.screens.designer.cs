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
		}
		
		public partial class Layout {
			public const int fragment_amount2 = 2131492920;
			public const int fragment_text_choice = 2131492924;
			public const int fragment_number_choice = 2131492925;
			public const int PesanTishu = 2131493060;
			public const int dgLetturaBarrecode = 2131493061;
		}
	}
}
#pragma warning restore 1591
