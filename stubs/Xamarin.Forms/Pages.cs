// Stand-in for Xamarin.Forms: application, pages, navigation stack, alerts and resources (no renderer; the phone stand-in shows them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Internals
{
    // An alert a page asks the platform to show; the platform answers it with SetResult.
    public class AlertArguments
    {
        public AlertArguments(string title, string message, string accept, string cancel)
        {
            Title = title;
            Message = message;
            Accept = accept;
            Cancel = cancel;
        }

        public string Title { get; }
        public string Message { get; }
        public string Accept { get; }
        public string Cancel { get; }
        public TaskCompletionSource<bool> Result { get; } = new TaskCompletionSource<bool>();

        public void SetResult(bool result)
        {
            Result.TrySetResult(result);
        }

        // Set by the platform: shows an alert.
        public static Action<AlertArguments> Show { get; set; }
    }
}

namespace Xamarin.Forms
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(Page page)
        {
            Page = page;
        }

        public Page Page { get; }
    }

    public class Page : VisualElement
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Of<Page, string>(nameof(Title));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get
            {
                var titleView = NavigationPage.GetTitleView(this);
                return titleView == null ? Enumerable.Empty<Element>() : new Element[] { titleView };
            }
        }

        public Task DisplayAlert(string title, string message, string cancel)
        {
            return DisplayAlert(title, message, null, cancel);
        }

        public Task<bool> DisplayAlert(string title, string message, string accept, string cancel)
        {
            var args = new AlertArguments(title, message, accept, cancel);
            if (AlertArguments.Show == null)
            {
                throw new InvalidOperationException("No platform shows alerts.");
            }
            // Xamarin.Forms sends an alert to its platform as a message and does not throw when
            // nothing handles it. This stub throws unless Show is set, and the returned task
            // finishes only when the platform calls SetResult.
            AlertArguments.Show(args);
            return args.Result.Task;
        }

        public bool SendBackButtonPressed()
        {
            return OnBackButtonPressed();
        }

        protected virtual bool OnBackButtonPressed()
        {
            return false;
        }
    }

    [ContentProperty(nameof(Content))]
    public class ContentPage : Page
    {
        View _content;

        public View Content
        {
            get { return _content; }
            set { _content = Adopt(value); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _content == null ? base.LogicalChildren : base.LogicalChildren.Concat(new Element[] { _content }); }
        }
    }

    public class NavigationPage : Page
    {
        public static readonly BindableProperty TitleViewProperty = BindableProperty.CreateAttached("TitleView", typeof(View), typeof(NavigationPage));
        public static readonly BindableProperty HasNavigationBarProperty = BindableProperty.CreateAttached("HasNavigationBar", typeof(bool), typeof(NavigationPage), true);
        public static readonly BindableProperty BarBackgroundColorProperty = BindableProperty.Of<NavigationPage, Color>(nameof(BarBackgroundColor));
        public static readonly BindableProperty BarTextColorProperty = BindableProperty.Of<NavigationPage, Color>(nameof(BarTextColor));

        readonly List<Page> _stack = new List<Page>();

        public NavigationPage()
        {
        }

        public NavigationPage(Page root)
        {
            _stack.Add(Adopt(root));
        }

        public Color BarBackgroundColor
        {
            get { return (Color)GetValue(BarBackgroundColorProperty); }
            set { SetValue(BarBackgroundColorProperty, value); }
        }

        public Color BarTextColor
        {
            get { return (Color)GetValue(BarTextColorProperty); }
            set { SetValue(BarTextColorProperty, value); }
        }

        public IReadOnlyList<Page> Pages
        {
            get { return _stack; }
        }

        public Page CurrentPage
        {
            get { return _stack.LastOrDefault(); }
        }

        public Page RootPage
        {
            get { return _stack.FirstOrDefault(); }
        }

        public override IEnumerable<Element> LogicalChildren
        {
            get { return _stack; }
        }

        public event EventHandler<NavigationEventArgs> Popped;

        public static View GetTitleView(BindableObject bindable)
        {
            return (View)bindable.GetValue(TitleViewProperty);
        }

        public static void SetTitleView(BindableObject bindable, View value)
        {
            bindable.SetValue(TitleViewProperty, value);
            if (value != null && bindable is Element owner)
            {
                value.Parent = owner;
            }
        }

        public static bool GetHasNavigationBar(BindableObject bindable)
        {
            return (bool)bindable.GetValue(HasNavigationBarProperty);
        }

        public static void SetHasNavigationBar(BindableObject bindable, bool value)
        {
            bindable.SetValue(HasNavigationBarProperty, value);
        }

        public Task PushAsync(Page page)
        {
            // Unlike Xamarin.Forms, this stub raises no Pushed event and completes at once, with
            // no animation.
            _stack.Add(Adopt(page));
            return Task.CompletedTask;
        }

        public Task<Page> PopAsync()
        {
            if (_stack.Count < 2)
            {
                return Task.FromResult<Page>(null);
            }
            var page = _stack[_stack.Count - 1];
            _stack.RemoveAt(_stack.Count - 1);
            Popped?.Invoke(this, new NavigationEventArgs(page));
            return Task.FromResult(page);
        }

        public Task PopToRootAsync()
        {
            // Xamarin.Forms raises PoppedToRoot here, but this stub raises no event, not even
            // Popped.
            _stack.RemoveRange(1, _stack.Count - 1);
            return Task.CompletedTask;
        }

        protected override bool OnBackButtonPressed()
        {
            // Xamarin.Forms first offers the back press to CurrentPage through
            // SendBackButtonPressed and pops only if that page does not handle it. This stub skips
            // that step and pops straight away.
            if (_stack.Count < 2)
            {
                return false;
            }
            PopAsync();
            return true;
        }
    }

    public class Application : Element
    {
        Page _mainPage;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; set; }

        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        public Page MainPage
        {
            get { return _mainPage; }
            set { _mainPage = Adopt(value); }
        }
    }

    public class ResourceDictionary
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public ICollection<ResourceDictionary> MergedDictionaries { get; } = new List<ResourceDictionary>();

        public void Add(string key, object value)
        {
            _values.Add(key, value);
        }

        // A style without a key applies to its target type.
        public void Add(Style implicitStyle)
        {
            _values[implicitStyle.TargetType.FullName] = implicitStyle;
        }

        public void Add(ResourceDictionary mergedDictionary)
        {
            MergedDictionaries.Add(mergedDictionary);
        }

        public bool TryGetValue(string key, out object value)
        {
            if (_values.TryGetValue(key, out value))
            {
                return true;
            }
            foreach (var merged in MergedDictionaries.Reverse())
            {
                if (merged.TryGetValue(key, out value))
                {
                    return true;
                }
            }
            return false;
        }
    }

    [ContentProperty(nameof(Value))]
    public sealed class Setter
    {
        public BindableProperty Property { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty(nameof(Setters))]
    public sealed class Style
    {
        public Style(Type targetType)
        {
            TargetType = targetType;
        }

        public Type TargetType { get; }
        public IList<Setter> Setters { get; } = new List<Setter>();
    }

    public class OnIdiom<T> : IDeviceValue
    {
        public T Phone { get; set; }
        public T Tablet { get; set; }

        public static implicit operator T(OnIdiom<T> onIdiom)
        {
            return (T)onIdiom.Resolve();
        }

        public object Resolve()
        {
            // Xamarin.Forms also has Desktop, TV, Watch and Default values, but here every idiom
            // other than Tablet gets Phone.
            return Device.Idiom == TargetIdiom.Tablet ? Tablet : Phone;
        }
    }

    public sealed class On
    {
        public IList<string> Platform { get; set; }
        public object Value { get; set; }
    }

    [ContentProperty(nameof(Platforms))]
    public class OnPlatform<T> : IDeviceValue
    {
        public T iOS { get; set; }
        public T Android { get; set; }
        public IList<On> Platforms { get; } = new List<On>();

        public static implicit operator T(OnPlatform<T> onPlatform)
        {
            return (T)onPlatform.Resolve();
        }

        public object Resolve()
        {
            var on = Platforms.FirstOrDefault(p => p.Platform.Contains(Device.RuntimePlatform));
            if (on != null)
            {
                return TypeConversion.Convert(on.Value, typeof(T));
            }
            // When no On entry matches, Xamarin.Forms returns its Default value, or default(T).
            // This stub has no Default and returns iOS on iOS and Android on every other platform.
            return Device.RuntimePlatform == Device.iOS ? iOS : Android;
        }
    }
}

namespace Xamarin.Forms.Xaml
{
    [Flags]
    public enum XamlCompilationOptions
    {
        Skip = 1,
        Compile = 2
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Module | AttributeTargets.Assembly, Inherited = false)]
    public sealed class XamlCompilationAttribute : Attribute
    {
        public XamlCompilationAttribute(XamlCompilationOptions xamlCompilationOptions)
        {
            XamlCompilationOptions = xamlCompilationOptions;
        }

        public XamlCompilationOptions XamlCompilationOptions { get; set; }
    }
}

namespace Xamarin.Forms.PlatformConfiguration
{
    public sealed class iOS
    {
    }
}

namespace Xamarin.Forms.PlatformConfiguration.iOSSpecific
{
    public enum UpdateMode
    {
        Immediately,
        WhenFinished
    }

    // iOS-only settings: kept as attached values, they change nothing on this phone.
    public static class Page
    {
        public static readonly BindableProperty UseSafeAreaProperty = BindableProperty.CreateAttached("UseSafeArea", typeof(bool), typeof(Page), false);
    }

    public static class Picker
    {
        public static readonly BindableProperty UpdateModeProperty = BindableProperty.CreateAttached("UpdateMode", typeof(UpdateMode), typeof(Picker), UpdateMode.Immediately);
    }
}
