#pragma warning disable 1591

namespace com.companyname.SELNEREX {
	[System.CodeDom.Compiler.GeneratedCodeAttribute ("Xamarin.Android.Build.Tasks", "13.0.0.3")]
	public partial class Resource {
		
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public partial class Drawable {
			public const int Logo = 2131231000;
		}
		
		public partial class Id {
			public const int container = 2131296485;
			public const int continueButton = 2131296366;
			public const int exitButton = 2131296390;
			public const int headingText = 2131296698;
			public const int homeTitle = 2131296900;
			public const int languageButton1 = 2131296406;
			public const int languageButton2 = 2131296405;
			public const int languageButton3 = 2131296404;
			public const int languageButton4 = 2131296409;
			public const int languageButton5 = 2131296402;
			public const int languageButton6 = 2131296414;
			public const int languageButton7 = 2131296408;
			public const int languageButton8 = 2131296417;
			public const int languageButton9 = 2131296401;
			public const int languageButton10 = 2131296413;
			public const int languageButton11 = 2131296403;
			public const int languageButton12 = 2131296407;
			public const int languageButton13 = 2131296410;
			public const int languageButton14 = 2131296411;
			public const int languageButton15 = 2131296412;
			public const int languageButton16 = 2131296416;
			public const int languageButton17 = 2131296415;
			public const int loginButton = 2131296362;
			public const int loginText1 = 2131296564;
			public const int loginText2 = 2131296705;
			public const int loginText3 = 2131296653;
			public const int loginText4 = 2131296687;
			public const int messageText = 2131296686;
			public const int okButton = 2131296369;
			public const int passwordField = 2131296882;
			public const int userField = 2131296864;
			public const int versionText = 2131296708;
			public const int warehouseField = 2131296874;
			public const int btnAnnulla = 2131296901;
			public const int btnAvanti = 2131296902;
			public const int btnConferma = 2131296903;
			public const int lblTitolo = 2131296904;
			public const int textviewInformazioni = 2131296905;
		}
		
		public partial class Layout {
			public const int activity_main = 2131493024;
			public const int dialog_confirm = 2131492901;
			public const int dialog_info2 = 2131493025;
			public const int dialog_info3 = 2131493026;
			public const int dialog_info4 = 2131493027;
			public const int disclosure = 2131492911;
			public const int fragment_activation = 2131492935;
			public const int fragment_dashboard = 2131493028;
			public const int fragment_home = 2131493029;
		}
		
		public partial class String {
			public const int demo_mode = 2131755008;
			public const int service_address = 2131755009;
		}
	}
}
#pragma warning restore 1591
