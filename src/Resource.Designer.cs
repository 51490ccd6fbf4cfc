#pragma warning disable 1591

namespace StartPlayerAndroid {
	
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "1.0.0.0")]
	public class Resource {
		
		static Resource() {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
		
		public static void UpdateIdValues() {
		}
		
		public class Attribute {
			
			static Attribute() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Attribute() {
			}
		}
		
		public class Drawable {
			
			// aapt resource value: 0x7f020000
			public const int ContentNew = 2130837504;
			
			// aapt resource value: 0x7f020001
			public const int ContentRemove = 2130837505;
			
			// aapt resource value: 0x7f020002
			public const int Icon = 2130837506;
			
			static Drawable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Drawable() {
			}
		}
		
		public class Id {
			
			// aapt resource value: 0x7f070003
			public const int buttonRemove = 2131165187;
			
			// aapt resource value: 0x7f070000
			public const int editTextPlayerName = 2131165184;
			
			// aapt resource value: 0x7f070002
			public const int listViewPlayerNames = 2131165186;
			
			// aapt resource value: 0x7f070004
			public const int menu_add = 2131165188;
			
			// aapt resource value: 0x7f070005
			public const int menu_info = 2131165189;
			
			// aapt resource value: 0x7f070001
			public const int textViewPlayerName = 2131165185;
			
			static Id() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Id() {
			}
		}
		
		public class Layout {
			
			// aapt resource value: 0x7f030000
			public const int AddPlayerDialog = 2130903040;
			
			// aapt resource value: 0x7f030001
			public const int Main = 2130903041;
			
			// aapt resource value: 0x7f030002
			public const int PlayerItem = 2130903042;
			
			static Layout() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Layout() {
			}
		}
		
		public class Menu {
			
			// aapt resource value: 0x7f060000
			public const int ActionBar = 2131099648;
			
			static Menu() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Menu() {
			}
		}
		
		public class String {
			
			// aapt resource value: 0x7f040007
			public const int AddPlayerPlayerName = 2130968583;
			
			// aapt resource value: 0x7f040006
			public const int AddPlayerTitle = 2130968582;
			
			// aapt resource value: 0x7f040000
			public const int ApplicationName = 2130968576;
			
			// aapt resource value: 0x7f04000a
			public const int Cancel = 2130968586;
			
			// aapt resource value: 0x7f040002
			public const int GenerateStartPlayer = 2130968578;
			
			// aapt resource value: 0x7f040008
			public const int InfoText = 2130968584;
			
			// aapt resource value: 0x7f040003
			public const int NewPlayerNameEmpty = 2130968579;
			
			// aapt resource value: 0x7f040004
			public const int NewPlayerNameExists = 2130968580;
			
			// aapt resource value: 0x7f040009
			public const int OK = 2130968585;
			
			// aapt resource value: 0x7f040005
			public const int RemovePlayerDoesNotExist = 2130968581;
			
			// aapt resource value: 0x7f040001
			public const int TwoOrMorePlayers = 2130968577;
			
			static String() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private String() {
			}
		}

		public class Style {
			
			// aapt resource value: 0x7f050000
			public const int Custom_ImageButton = 2131034112;
			
			static Style() {
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Style() {
			}
		}
	}
}
#pragma warning restore 1591
