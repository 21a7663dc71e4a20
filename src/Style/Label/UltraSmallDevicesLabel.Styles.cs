/*
 * Builds a resource dictionary of keyed Xamarin.Forms styles in code. Most target Label, with a
 * few for Span, SearchBar and Picker, plus one margin resource that depends on the platform.
 * InitializeComponent creates each Style, fills it through CreateSetter and registers it with Add
 * under a fixed string key. Font families and the margin are fetched through FindStaticResource,
 * which checks this dictionary before the application's resources. Sizes come either from
 * IdiomValue, which picks the phone or tablet value right away, or from PerIdiom, which keeps both
 * in an OnIdiom object. Lookups happen while the dictionary is still being filled, so a resource
 * must be added before any style that fetches it.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace VeldaRa.Style.Label
{
	using FormsLabel = global::Xamarin.Forms.Label;
	using FormsStyle = global::Xamarin.Forms.Style;

	public partial class UltraSmallDevicesLabel : ResourceDictionary
	{
		/// <summary>
		/// Shared by the detail title, favorite title and picker title color so those three stay
		/// the same shade. Being static, it is built once for the type, not once per dictionary.
		/// </summary>
		private static readonly Color AccentRed = Color.FromHex ("#EA1D2C");

		/// <summary>
		/// Runs once per instance, from the constructor. Each block builds one style and registers
		/// it. Add throws if a key is already present, so keys must stay unique within this method.
		/// The font keys "Panton" and "PantonBold" are never added here, so they must be resolvable
		/// by the time the constructor runs, or a KeyNotFoundException escapes it.
		/// </summary>
		private void InitializeComponent ()
		{
			var welcomeAccountFrame = new FormsStyle (typeof (FormsLabel));
			// IdiomValue resolves now: 14 on a phone, 20 on a tablet, and 0 on any other idiom,
			// since default(double) is 0.
			welcomeAccountFrame.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, IdiomValue (14d, 20d)));
			welcomeAccountFrame.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			// The font family object is looked up once and stored in the setter, so replacing the
			// "Panton" resource later does not change this style.
			welcomeAccountFrame.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			Add ("LabelFrame_WelcomeAccount", welcomeAccountFrame);

			var welcome = new FormsStyle (typeof (FormsLabel));
			welcome.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, IdiomValue (26d, 30d)));
			welcome.Setters.Add (CreateSetter (FormsLabel.CharacterSpacingProperty, 1d));
			welcome.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			welcome.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			welcome.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("Label_Welcome", welcome);

			var commun = new FormsStyle (typeof (FormsLabel));
			commun.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, IdiomValue (12d, 16d)));
			commun.Setters.Add (CreateSetter (FormsLabel.CharacterSpacingProperty, 1d));
			commun.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			commun.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			commun.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			Add ("Label_Commun", commun);

			var steps = new FormsStyle (typeof (FormsLabel));
			steps.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, IdiomValue (13d, 19d)));
			steps.Setters.Add (CreateSetter (FormsLabel.CharacterSpacingProperty, 1d));
			steps.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			steps.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			steps.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			Add ("Label_Steps", steps);

			// Although the key starts with "Label_", this style targets SearchBar and its size and
			// font setters use SearchBar properties.
			var searchBar = new FormsStyle (typeof (SearchBar));
			// PerIdiom keeps both sizes in an OnIdiom object instead of choosing now, unlike the
			// IdiomValue calls in the blocks above.
			searchBar.Setters.Add (CreateSetter (SearchBar.FontSizeProperty, PerIdiom (12d, 16d)));
			searchBar.Setters.Add (CreateSetter (View.HorizontalOptionsProperty, LayoutOptions.FillAndExpand));
			// Height and minimum height both request 50, so the bar asks for the same height on
			// every idiom.
			searchBar.Setters.Add (CreateSetter (VisualElement.HeightRequestProperty, 50d));
			searchBar.Setters.Add (CreateSetter (VisualElement.MinimumHeightRequestProperty, 50d));
			searchBar.Setters.Add (CreateSetter (SearchBar.FontAttributesProperty, FontAttributes.Italic));
			Add ("Label_SearchBar", searchBar);

			// Uses PerIdiom for size where the earlier label blocks use IdiomValue. The phone and
			// tablet numbers match, but the choice happens at a different time.
			var listView = new FormsStyle (typeof (FormsLabel));
			listView.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand));
			listView.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (12d, 16d)));
			listView.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			listView.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			Add ("Label_ListView", listView);

			// Sets only vertical placement. Font, size and color for formatted text come from the
			// Span styles below, since this style sets none of them.
			var listViewParaSpan = new FormsStyle (typeof (FormsLabel));
			listViewParaSpan.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand));
			Add ("Label_ListViewParaSpan", listViewParaSpan);

			var listViewSpan = new FormsStyle (typeof (Span));
			listViewSpan.Setters.Add (CreateSetter (Span.FontSizeProperty, PerIdiom (12d, 16d)));
			listViewSpan.Setters.Add (CreateSetter (Span.TextColorProperty, Color.Black));
			listViewSpan.Setters.Add (CreateSetter (Span.FontFamilyProperty, FindStaticResource ("Panton")));
			Add ("Label_ListViewSpan", listViewSpan);

			var listViewSpanBold = new FormsStyle (typeof (Span));
			listViewSpanBold.Setters.Add (CreateSetter (Span.FontSizeProperty, PerIdiom (12d, 16d)));
			listViewSpanBold.Setters.Add (CreateSetter (Span.TextColorProperty, Color.Black));
			listViewSpanBold.Setters.Add (CreateSetter (Span.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("Label_ListViewSpanBold", listViewSpanBold);

			// Sets no font size, so the label's own size applies.
			var listViewBolt = new FormsStyle (typeof (FormsLabel));
			listViewBolt.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand));
			listViewBolt.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			listViewBolt.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("Label_ListViewBolt", listViewBolt);

			var titleDetail = new FormsStyle (typeof (FormsLabel));
			titleDetail.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (14d, 18d)));
			// A phone gets no margin and a tablet gets 20 on top. Any other idiom gets
			// default(Thickness), which is all zeros, the same as the phone case.
			titleDetail.Setters.Add (CreateSetter (View.MarginProperty, IdiomValue (new Thickness (0, 0, 0, 0), new Thickness (0, 20, 0, 0))));
			titleDetail.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			titleDetail.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			titleDetail.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, AccentRed));
			Add ("LabelTitleDetail", titleDetail);

			// Must be added before the navigation title style, which fetches it by key while this
			// method runs. If it were added later, that lookup would fall to the application's
			// resources or throw.
			var myMargin = new OnPlatform<Thickness> ();
			// Only the right edge is nonzero: 50 on iOS and 75 on Android.
			myMargin.iOS = new Thickness (0, 0, 50, 0);
			myMargin.Android = new Thickness (0, 0, 75, 0);
			Add ("MyMargin", myMargin);

			var titleNavigation = new FormsStyle (typeof (FormsLabel));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (18d, 24d)));
			titleNavigation.Setters.Add (CreateSetter (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand));
			titleNavigation.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.CenterAndExpand));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.HorizontalTextAlignmentProperty, TextAlignment.Center));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.VerticalTextAlignmentProperty, TextAlignment.Center));
			// The setter receives the OnPlatform object itself, not a resolved Thickness.
			titleNavigation.Setters.Add (CreateSetter (View.MarginProperty, FindStaticResource ("MyMargin")));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			titleNavigation.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.White));
			Add ("LabelTitleNavigation", titleNavigation);

			var titleDetailFavorite = new FormsStyle (typeof (FormsLabel));
			titleDetailFavorite.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (14d, 18d)));
			titleDetailFavorite.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			titleDetailFavorite.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			titleDetailFavorite.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, AccentRed));
			Add ("LabelTitleDetailFavorite", titleDetailFavorite);

			var rowTitleDetail = new FormsStyle (typeof (FormsLabel));
			rowTitleDetail.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (13d, 17d)));
			rowTitleDetail.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			rowTitleDetail.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			rowTitleDetail.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			rowTitleDetail.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Black));
			Add ("LabelRowTitleDetail", rowTitleDetail);

			// The title uses the shared accent color while the selected text is black. The 60
			// height request is taller than the search bar's 50.
			var pickerTools = new FormsStyle (typeof (Picker));
			pickerTools.Setters.Add (CreateSetter (Picker.FontSizeProperty, PerIdiom (12d, 16d)));
			pickerTools.Setters.Add (CreateSetter (VisualElement.HeightRequestProperty, 60d));
			pickerTools.Setters.Add (CreateSetter (Picker.TextColorProperty, Color.Black));
			pickerTools.Setters.Add (CreateSetter (Picker.TitleColorProperty, AccentRed));
			pickerTools.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Start));
			pickerTools.Setters.Add (CreateSetter (Picker.FontAttributesProperty, FontAttributes.Bold));
			pickerTools.Setters.Add (CreateSetter (Picker.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("PickerTools", pickerTools);

			var valueDetail = new FormsStyle (typeof (FormsLabel));
			valueDetail.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (12d, 16d)));
			valueDetail.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			valueDetail.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			valueDetail.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Gray));
			Add ("LabelValueDetail", valueDetail);

			// Same split as the list view resources: this label style only places the label, and
			// the two Span styles below carry size, font and the gray color.
			var valueDetailParaSpan = new FormsStyle (typeof (FormsLabel));
			valueDetailParaSpan.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.Center));
			Add ("LabelValueDetailParaSpan", valueDetailParaSpan);

			var valueDetailSpan = new FormsStyle (typeof (Span));
			valueDetailSpan.Setters.Add (CreateSetter (Span.FontSizeProperty, PerIdiom (12d, 16d)));
			valueDetailSpan.Setters.Add (CreateSetter (Span.FontFamilyProperty, FindStaticResource ("Panton")));
			valueDetailSpan.Setters.Add (CreateSetter (Span.TextColorProperty, Color.Gray));
			Add ("LabelValueDetailSpan", valueDetailSpan);

			var valueDetailSpanBold = new FormsStyle (typeof (Span));
			valueDetailSpanBold.Setters.Add (CreateSetter (Span.FontSizeProperty, PerIdiom (12d, 16d)));
			valueDetailSpanBold.Setters.Add (CreateSetter (Span.FontFamilyProperty, FindStaticResource ("PantonBold")));
			valueDetailSpanBold.Setters.Add (CreateSetter (Span.TextColorProperty, Color.Gray));
			Add ("LabelValueDetailSpanBold", valueDetailSpanBold);

			var rowToolsTitle = new FormsStyle (typeof (FormsLabel));
			// Tablet size is 14 here, smaller than the 16 used by the value-detail styles.
			rowToolsTitle.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (12d, 14d)));
			rowToolsTitle.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			rowToolsTitle.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			rowToolsTitle.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.LightSlateGray));
			Add ("LabelRowToolsTitle", rowToolsTitle);

			var link = new FormsStyle (typeof (FormsLabel));
			link.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (13d, 15d)));
			link.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			link.Setters.Add (CreateSetter (FormsLabel.FontAttributesProperty, FontAttributes.Bold));
			link.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.Blue));
			// Blue text and underline only change appearance; this style attaches no gesture.
			link.Setters.Add (CreateSetter (FormsLabel.TextDecorationsProperty, TextDecorations.Underline));
			Add ("LabelLink", link);

			var rowTools = new FormsStyle (typeof (FormsLabel));
			rowTools.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (12d, 14d)));
			rowTools.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			rowTools.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.LightSlateGray));
			Add ("LabelRowTools", rowTools);

			// White text with a character spacing of 1, the same spacing as the welcome, commun
			// and steps styles.
			var whiteMainPage = new FormsStyle (typeof (FormsLabel));
			whiteMainPage.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (12d, 16d)));
			whiteMainPage.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			whiteMainPage.Setters.Add (CreateSetter (FormsLabel.CharacterSpacingProperty, 1d));
			whiteMainPage.Setters.Add (CreateSetter (FormsLabel.TextColorProperty, Color.White));
			whiteMainPage.Setters.Add (CreateSetter (View.HorizontalOptionsProperty, LayoutOptions.CenterAndExpand));
			whiteMainPage.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.StartAndExpand));
			Add ("LabelWhite_MainPage", whiteMainPage);

			var versionAboutPage = new FormsStyle (typeof (FormsLabel));
			versionAboutPage.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (16d, 20d)));
			versionAboutPage.Setters.Add (CreateSetter (View.VerticalOptionsProperty, LayoutOptions.StartAndExpand));
			versionAboutPage.Setters.Add (CreateSetter (FormsLabel.HorizontalTextAlignmentProperty, TextAlignment.Center));
			versionAboutPage.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("LabelVersion_AboutPage", versionAboutPage);

			// Has the same two setters as LabelVersionHistoryTitle. They are separate objects, so
			// editing one key's style leaves the other unchanged.
			var versionHistory = new FormsStyle (typeof (FormsLabel));
			versionHistory.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (14d, 18d)));
			versionHistory.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("LabelVersionHistory", versionHistory);

			var versionHistoryTitle = new FormsStyle (typeof (FormsLabel));
			versionHistoryTitle.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (14d, 18d)));
			versionHistoryTitle.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("PantonBold")));
			Add ("LabelVersionHistoryTitle", versionHistoryTitle);

			var versionHistoryItens = new FormsStyle (typeof (FormsLabel));
			versionHistoryItens.Setters.Add (CreateSetter (FormsLabel.FontSizeProperty, PerIdiom (10d, 12d)));
			versionHistoryItens.Setters.Add (CreateSetter (FormsLabel.FontFamilyProperty, FindStaticResource ("Panton")));
			// A fixed top margin of 5 on every idiom, unlike the idiom-based margin of the detail
			// title.
			versionHistoryItens.Setters.Add (CreateSetter (View.MarginProperty, new Thickness (0, 5, 0, 0)));
			Add ("LabelVersionHistoryItens", versionHistoryItens);
		}

		/// <summary>
		/// Wraps property and value into a new Setter on each call, so no setter instance is shared
		/// between styles. The value may be a plain value, an OnIdiom object or an OnPlatform
		/// object, as the callers pass it.
		/// </summary>
		private static Setter CreateSetter (BindableProperty property, object value)
		{
			return new Setter { Property = property, Value = value };
		}

		/// <summary>
		/// Builds an OnIdiom&lt;double&gt; with only Phone and Tablet set and returns it undecided.
		/// Unlike IdiomValue, it does not read Device.Idiom.
		/// </summary>
		private static OnIdiom<double> PerIdiom (double phone, double tablet)
		{
			return new OnIdiom<double> { Phone = phone, Tablet = tablet };
		}

		/// <summary>
		/// Reads Device.Idiom when the style is built, so the chosen value stays fixed for this
		/// dictionary's lifetime. For example, IdiomValue(26d, 30d) yields 30 on a tablet. Desktop,
		/// TV, Watch or an unsupported idiom fall to default(T), which is 0 for double and a zero
		/// Thickness.
		/// </summary>
		private static T IdiomValue<T> (T phone, T tablet)
		{
			switch (Device.Idiom) {
			case TargetIdiom.Phone:
				return phone;
			case TargetIdiom.Tablet:
				return tablet;
			default:
				return default (T);
			}
		}

		/// <summary>
		/// Imitates a StaticResource lookup in code: first this dictionary, then the application's
		/// resource dictionary. The value is read once, at call time, so only entries added before
		/// the call can be found.
		/// </summary>
		private object FindStaticResource (string key)
		{
			object value;
			if (TryGetValue (key, out value))
				return value;
			// Guards against there being no current application or no application resources;
			// either case skips straight to the exception.
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue (key, out value))
				return value;
			// Reached when neither dictionary has the key. Callers run inside the constructor, so
			// the exception surfaces from new UltraSmallDevicesLabel().
			throw new KeyNotFoundException ("StaticResource not found for key " + key);
		}
	}
}
