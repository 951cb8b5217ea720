#pragma warning disable 1591

namespace com.companyname.SELNEREX {
	public partial class Resource {
		
		public partial class Id {
			public const int servicesButton = 2131297400;
			public const int serverMessage = 2131297401;
			public const int serviceProgress = 2131297402;
			public const int profileRow = 2131297403;
			public const int statusRow = 2131297404;
			public const int headerRow = 2131297405;
			public const int dimensionsRow = 2131297406;
			public const int configRow = 2131297407;
			public const int countRow = 2131297408;
			public const int count2Row = 2131297409;
			public const int sessionRow = 2131297410;
			public const int detailRow = 2131297411;
			public const int detailRecordRow = 2131297412;
			public const int importRow = 2131297413;
			public const int updateRow = 2131297414;
			public const int statusCheckRow = 2131297415;
			public const int authorizationRow = 2131297416;
			public const int serviceCode = 2131297417;
			public const int authCheckButton = 2131297418;
			public const int authCheckRow = 2131297419;
			public const int serviceNote = 2131297420;
			public const int activityButton = 2131297421;
			public const int photoButton = 2131297422;
			public const int checklistButton = 2131297423;
		}
		
		public partial class Layout {
			public const int fragment_services = 2131493160;
		}
	}
}
