// Stand-in for Xamarin.Forms: the elements the app's XAML and code use, as plain objects with bindable properties (no renderer).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public enum TargetIdiom
    {
        Unsupported,
        Phone,
        Tablet,
        Desktop,
        TV,
        Watch
    }

    public static class Device
    {
        public const string iOS = "iOS";
        public const string Android = "Android";

        /// <summary>
        /// Fixed in this stub to a phone running Android; Xamarin.Forms reports the idiom and
        /// platform actually running.
        /// </summary>
        public static TargetIdiom Idiom { get; } = TargetIdiom.Phone;
        public static string RuntimePlatform { get; } = Android;

        /// <summary>
        /// The flags are discarded here; Xamarin.Forms records them to turn on experimental
        /// features.
        /// </summary>
        public static void SetFlags(IReadOnlyList<string> flags)
        {
        }
    }

    public class Element : BindableObject
    {
        // The style of a VisualElement or a Span.
        internal static readonly BindableProperty StyleCoreProperty = BindableProperty.Of<Element, Style>("Style");

        Element _parent;

        public Element Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                if (value != null)
                {
                    SetInheritedBindingContext(value.BindingContext);
                }
            }
        }

        public virtual IEnumerable<Element> LogicalChildren
        {
            get { return Enumerable.Empty<Element>(); }
        }

        internal T Adopt<T>(T child) where T : Element
        {
            if (child != null)
            {
                child.Parent = this;
            }
            return child;
        }

        protected override void OnBindingContextChanged()
        {
            foreach (var child in LogicalChildren.ToList())
            {
                child.SetInheritedBindingContext(BindingContext);
            }
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            var style = (Style)GetValue(StyleCoreProperty);
            // Setters are only added: when Style is replaced, values from the old style stay,
            // whereas Xamarin.Forms takes the old style's setters off first.
            if (propertyName == "Style" && style != null && style.TargetType.IsInstanceOfType(this))
            {
                foreach (var setter in style.Setters)
                {
                    SetStyleValue(setter.Property, setter.Value);
                }
            }
        }
    }

    public class VisualElement : Element
    {
        public static readonly BindableProperty IsVisibleProperty = BindableProperty.Of<VisualElement, bool>(nameof(IsVisible), true);
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Of<VisualElement, bool>(nameof(IsEnabled), true);
        public static readonly BindableProperty HeightRequestProperty = BindableProperty.Of<VisualElement, double>(nameof(HeightRequest), -1d);
        public static readonly BindableProperty WidthRequestProperty = BindableProperty.Of<VisualElement, double>(nameof(WidthRequest), -1d);
        public static readonly BindableProperty MinimumHeightRequestProperty = BindableProperty.Of<VisualElement, double>(nameof(MinimumHeightRequest), -1d);
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Of<VisualElement, Color>(nameof(BackgroundColor), Color.Transparent);
        /// <summary>
        /// Background holds a Color here; in Xamarin.Forms it is a Brush.
        /// </summary>
        public static readonly BindableProperty BackgroundProperty = BindableProperty.Of<VisualElement, Color>(nameof(Background), Color.Transparent);

        public static readonly BindableProperty StyleProperty = StyleCoreProperty;

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        public bool IsEnabled
        {
            get { return (bool)GetValue(IsEnabledProperty) && IsEnabledCore; }
            set { SetValue(IsEnabledProperty, value); }
        }

        protected virtual bool IsEnabledCore
        {
            get { return true; }
        }

        public double HeightRequest
        {
            get { return (double)GetValue(HeightRequestProperty); }
            set { SetValue(HeightRequestProperty, value); }
        }

        public double WidthRequest
        {
            get { return (double)GetValue(WidthRequestProperty); }
            set { SetValue(WidthRequestProperty, value); }
        }

        public double MinimumHeightRequest
        {
            get { return (double)GetValue(MinimumHeightRequestProperty); }
            set { SetValue(MinimumHeightRequestProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color)GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public Color Background
        {
            get { return (Color)GetValue(BackgroundProperty); }
            set { SetValue(BackgroundProperty, value); }
        }
    }

    public class View : VisualElement
    {
        public static readonly BindableProperty MarginProperty = BindableProperty.Of<View, Thickness>(nameof(Margin));
        public static readonly BindableProperty HorizontalOptionsProperty = BindableProperty.Of<View, LayoutOptions>(nameof(HorizontalOptions), LayoutOptions.Fill);
        public static readonly BindableProperty VerticalOptionsProperty = BindableProperty.Of<View, LayoutOptions>(nameof(VerticalOptions), LayoutOptions.Fill);

        public Thickness Margin
        {
            get { return (Thickness)GetValue(MarginProperty); }
            set { SetValue(MarginProperty, value); }
        }

        public LayoutOptions HorizontalOptions
        {
            get { return (LayoutOptions)GetValue(HorizontalOptionsProperty); }
            set { SetValue(HorizontalOptionsProperty, value); }
        }

        public LayoutOptions VerticalOptions
        {
            get { return (LayoutOptions)GetValue(VerticalOptionsProperty); }
            set { SetValue(VerticalOptionsProperty, value); }
        }
    }

    // A collection whose items take the owner as parent, and so its binding context.
    public class ElementCollection<T> : ObservableCollection<T> where T : Element
    {
        readonly Element _owner;

        public ElementCollection(Element owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, T item)
        {
            // Only InsertItem adopts: an item put in by index assignment gets no Parent, and a
            // removed item keeps this owner as Parent, whereas Xamarin.Forms layouts clear the
            // Parent of a child they remove.
            base.InsertItem(index, _owner.Adopt(item));
        }
    }

    public abstract class Layout : View
    {
        public static readonly BindableProperty PaddingProperty = BindableProperty.Of<Layout, Thickness>(nameof(Padding));

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
    }

    [ContentProperty(nameof(Children))]
    public abstract class Layout<T> : Layout where T : View
    {
        protected Layout()
        {
            Children = new ElementCollection<T>(this);
        }

        public IList<T> Children { get; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class StackLayout : Layout<View>
    {
        public static readonly BindableProperty OrientationProperty = BindableProperty.Of<StackLayout, StackOrientation>(nameof(Orientation));

        public StackOrientation Orientation
        {
            get { return (StackOrientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
    }

    public sealed class RowDefinition
    {
        public GridLength Height { get; set; } = GridLength.Star;
    }

    public sealed class ColumnDefinition
    {
        public GridLength Width { get; set; } = GridLength.Star;
    }

    public class Grid : Layout<View>
    {
        public static readonly BindableProperty RowProperty = BindableProperty.CreateAttached("Row", typeof(int), typeof(Grid), 0);
        public static readonly BindableProperty ColumnProperty = BindableProperty.CreateAttached("Column", typeof(int), typeof(Grid), 0);

        public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
        public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();

        public static void SetRow(BindableObject bindable, int value)
        {
            bindable.SetValue(RowProperty, value);
        }

        public static void SetColumn(BindableObject bindable, int value)
        {
            bindable.SetValue(ColumnProperty, value);
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentView : Layout
    {
        View _content;

        public View Content
        {
            get { return _content; }
            // Content is a plain property here, so it cannot be bound, and the previous content
            // keeps this view as Parent; in Xamarin.Forms ContentView.Content is a bindable
            // property.
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _content == null ? Enumerable.Empty<Element>() : new Element[] { _content }; }
        }
    }

    public class Frame : ContentView
    {
        public static readonly BindableProperty HasShadowProperty = BindableProperty.Of<Frame, bool>(nameof(HasShadow), true);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Of<Frame, Color>("BorderColor");
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Of<Frame, float>(nameof(CornerRadius), -1f);

        public bool HasShadow
        {
            get { return (bool)GetValue(HasShadowProperty); }
            set { SetValue(HasShadowProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public float CornerRadius
        {
            get { return (float)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
    }

    /// <summary>
    /// Empty in this stub: Xamarin.Forms' ScrollView also has Orientation, a scroll position and
    /// ScrollToAsync.
    /// </summary>
    public class ScrollView : ContentView
    {
    }

    /// <summary>
    /// Empty in this stub: Xamarin.Forms' WebView has a Source, navigation events and script
    /// evaluation.
    /// </summary>
    public class WebView : View
    {
    }

    public class Image : View
    {
        public static readonly BindableProperty SourceProperty = BindableProperty.Of<Image, ImageSource>(nameof(Source));

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
    }

    // The text properties that Label, Span, Button, Entry, SearchBar and Picker share.
    static class TextElement
    {
        public static BindableProperty Text<T>()
        {
            return BindableProperty.Of<T, string>("Text");
        }

        public static BindableProperty TextColor<T>()
        {
            // Black here; Xamarin.Forms defaults text color to Color.Default, leaving the
            // platform's own color.
            return BindableProperty.Of<T, Color>("TextColor", Color.Black);
        }

        public static BindableProperty FontSize<T>()
        {
            // 14 here; Xamarin.Forms defaults FontSize to -1, meaning the platform's default size.
            return BindableProperty.Of<T, double>("FontSize", 14d);
        }

        public static BindableProperty FontFamily<T>()
        {
            return BindableProperty.Of<T, string>("FontFamily");
        }

        public static BindableProperty FontAttributes<T>()
        {
            return BindableProperty.Of<T, FontAttributes>("FontAttributes");
        }

        public static BindableProperty CharacterSpacing<T>()
        {
            return BindableProperty.Of<T, double>("CharacterSpacing");
        }
    }

    [ContentProperty(nameof(Text))]
    public class Label : View
    {
        public static readonly BindableProperty TextProperty = TextElement.Text<Label>();
        public static readonly BindableProperty TextColorProperty = TextElement.TextColor<Label>();
        public static readonly BindableProperty FontSizeProperty = TextElement.FontSize<Label>();
        public static readonly BindableProperty FontFamilyProperty = TextElement.FontFamily<Label>();
        public static readonly BindableProperty FontAttributesProperty = TextElement.FontAttributes<Label>();
        public static readonly BindableProperty CharacterSpacingProperty = TextElement.CharacterSpacing<Label>();
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Of<Label, TextAlignment>("HorizontalTextAlignment");
        public static readonly BindableProperty VerticalTextAlignmentProperty = BindableProperty.Of<Label, TextAlignment>("VerticalTextAlignment");
        public static readonly BindableProperty TextDecorationsProperty = BindableProperty.Of<Label, TextDecorations>("TextDecorations");

        FormattedString _formattedText;

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public FormattedString FormattedText
        {
            get { return _formattedText; }
            // A plain property here; in Xamarin.Forms FormattedText is bindable through
            // Label.FormattedTextProperty.
            set { _formattedText = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _formattedText == null ? Enumerable.Empty<Element>() : new Element[] { _formattedText }; }
        }
    }

    [ContentProperty(nameof(Spans))]
    public class FormattedString : Element
    {
        public FormattedString()
        {
            Spans = new ElementCollection<Span>(this);
        }

        public IList<Span> Spans { get; }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return Spans; }
        }

        public override string ToString()
        {
            return string.Concat(Spans.Select(s => s.Text));
        }
    }

    [ContentProperty(nameof(Text))]
    public class Span : Element
    {
        public static readonly BindableProperty TextProperty = TextElement.Text<Span>();
        public static readonly BindableProperty TextColorProperty = TextElement.TextColor<Span>();
        public static readonly BindableProperty FontSizeProperty = TextElement.FontSize<Span>();
        public static readonly BindableProperty FontFamilyProperty = TextElement.FontFamily<Span>();
        public static readonly BindableProperty FontAttributesProperty = TextElement.FontAttributes<Span>();

        public static readonly BindableProperty StyleProperty = StyleCoreProperty;

        public Style Style
        {
            get { return (Style)GetValue(StyleProperty); }
            set { SetValue(StyleProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }

    public class Button : View
    {
        public static readonly BindableProperty TextProperty = TextElement.Text<Button>();
        public static readonly BindableProperty TextColorProperty = TextElement.TextColor<Button>();
        public static readonly BindableProperty FontSizeProperty = TextElement.FontSize<Button>();
        public static readonly BindableProperty FontFamilyProperty = TextElement.FontFamily<Button>();
        public static readonly BindableProperty FontAttributesProperty = TextElement.FontAttributes<Button>();
        public static readonly BindableProperty CharacterSpacingProperty = TextElement.CharacterSpacing<Button>();
        public static readonly BindableProperty CommandProperty = BindableProperty.Of<Button, ICommand>(nameof(Command));
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Of<Button, object>(nameof(CommandParameter));
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Of<Button, int>(nameof(CornerRadius), -1);
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Of<Button, Color>("BorderColor");
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Of<Button, double>("BorderWidth", -1d);

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public int CornerRadius
        {
            get { return (int)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }

        protected override bool IsEnabledCore
        {
            get { return Command == null || Command.CanExecute(CommandParameter); }
        }

        public event EventHandler Clicked;

        public void SendClicked()
        {
            if (!IsEnabled)
            {
                return;
            }
            Clicked?.Invoke(this, EventArgs.Empty);
            Command?.Execute(CommandParameter);
        }
    }

    public class InputView : View
    {
        public static readonly BindableProperty TextProperty = BindableProperty.Of<InputView, string>("Text", null, BindingMode.TwoWay);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Of<InputView, string>(nameof(Placeholder));
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Of<InputView, Keyboard>(nameof(Keyboard), Keyboard.Default);
        public static readonly BindableProperty TextColorProperty = TextElement.TextColor<InputView>();
        public static readonly BindableProperty FontSizeProperty = TextElement.FontSize<InputView>();
        public static readonly BindableProperty FontFamilyProperty = TextElement.FontFamily<InputView>();
        public static readonly BindableProperty FontAttributesProperty = TextElement.FontAttributes<InputView>();
        public static readonly BindableProperty CharacterSpacingProperty = TextElement.CharacterSpacing<InputView>();

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }
    }

    /// <summary>
    /// Empty in this stub: Xamarin.Forms' Entry also has IsPassword, ReturnCommand and a Completed
    /// event.
    /// </summary>
    public class Entry : InputView
    {
    }

    /// <summary>
    /// Empty in this stub: Xamarin.Forms' SearchBar also has SearchCommand and a
    /// SearchButtonPressed event.
    /// </summary>
    public class SearchBar : InputView
    {
    }

    public class Picker : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Of<Picker, string>(nameof(Title));
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Of<Picker, IList>(nameof(ItemsSource));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Of<Picker, object>(nameof(SelectedItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty TextColorProperty = TextElement.TextColor<Picker>();
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Of<Picker, Color>(nameof(TitleColor));
        public static readonly BindableProperty FontSizeProperty = TextElement.FontSize<Picker>();
        public static readonly BindableProperty FontFamilyProperty = TextElement.FontFamily<Picker>();
        public static readonly BindableProperty FontAttributesProperty = TextElement.FontAttributes<Picker>();
        public static readonly BindableProperty CharacterSpacingProperty = TextElement.CharacterSpacing<Picker>();

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Color TitleColor
        {
            get { return (Color)GetValue(TitleColorProperty); }
            set { SetValue(TitleColorProperty, value); }
        }

        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// There is no SelectedIndex or Items in this stub; Xamarin.Forms keeps SelectedIndex in
        /// step with SelectedItem.
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }
    }

    public class DataTemplate
    {
        readonly Func<object> _loadTemplate;

        public DataTemplate(Func<object> loadTemplate)
        {
            _loadTemplate = loadTemplate;
        }

        public object CreateContent()
        {
            return _loadTemplate();
        }
    }

    public abstract class Cell : Element
    {
    }

    [ContentProperty(nameof(View))]
    public class ViewCell : Cell
    {
        View _view;

        public View View
        {
            get { return _view; }
            set { _view = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _view == null ? Enumerable.Empty<Element>() : new Element[] { _view }; }
        }
    }

    public class ListView : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Of<ListView, IEnumerable>(nameof(ItemsSource));
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Of<ListView, object>(nameof(SelectedItem), null, BindingMode.TwoWay);
        public static readonly BindableProperty HasUnevenRowsProperty = BindableProperty.Of<ListView, bool>("HasUnevenRows");
        public static readonly BindableProperty RowHeightProperty = BindableProperty.Of<ListView, int>("RowHeight", -1);
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Of<ListView, Color>("SeparatorColor");
        public static readonly BindableProperty SeparatorVisibilityProperty = BindableProperty.Of<ListView, SeparatorVisibility>("SeparatorVisibility");

        DataTemplate _itemTemplate;
        List<Cell> _cells = new List<Cell>();

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// ItemTemplate is not bindable here; in Xamarin.Forms it is backed by
        /// ListView.ItemTemplateProperty.
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return _itemTemplate; }
            set
            {
                _itemTemplate = value;
                RealiseCells();
            }
        }

        // The cells of the items, each made from ItemTemplate with its item as binding context.
        public IReadOnlyList<Cell> TemplatedItems
        {
            get { return _cells; }
        }

        /// <summary>
        /// Cells are rebuilt only when ItemsSource or ItemTemplate is replaced; adding to or
        /// removing from an observable source leaves TemplatedItems stale here, whereas
        /// Xamarin.Forms follows INotifyCollectionChanged.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            if (propertyName == nameof(ItemsSource))
            {
                RealiseCells();
            }
        }

        void RealiseCells()
        {
            _cells = new List<Cell>();
            if (ItemsSource == null)
            {
                return;
            }
            foreach (var item in ItemsSource)
            {
                // With no template this stub makes a ViewCell holding a Label of the item's text;
                // Xamarin.Forms makes a TextCell with that text.
                var cell = _itemTemplate == null ? new ViewCell { View = new Label { Text = item?.ToString() } } : (Cell)_itemTemplate.CreateContent();
                cell.Parent = this;
                cell.BindingContext = item;
                _cells.Add(cell);
            }
        }
    }
}
