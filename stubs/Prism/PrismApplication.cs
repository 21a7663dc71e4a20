// Stand-in for Prism: the application base, its container, page navigation by registered name, and the page dialog service.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Xamarin.Forms;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void RegisterForNavigation<TView>(string name = null) where TView : Page;
        void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page;
    }

    public interface IContainerProvider
    {
        object Resolve(Type type);
    }
}

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
    }

    // Shows alerts on the application's main page, as Prism does.
    class PageDialogService : IPageDialogService
    {
        public Task DisplayAlertAsync(string title, string message, string cancelButton)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancelButton);
        }

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, acceptButton, cancelButton);
        }
    }
}

namespace Prism
{
    public interface IPlatformInitializer
    {
        void RegisterTypes(IContainerRegistry containerRegistry);
    }

    public abstract class PrismApplicationBase : Application
    {
        readonly Container _container = new Container();

        protected PrismApplicationBase(IPlatformInitializer initializer = null)
        {
            initializer?.RegisterTypes(_container);
            RegisterTypes(_container);
            NavigationService = new PageNavigationService(_container, null);
            OnInitialized();
        }

        public IContainerProvider Container
        {
            get { return _container; }
        }

        protected INavigationService NavigationService { get; set; }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract void OnInitialized();
    }

    sealed class Container : IContainerRegistry, IContainerProvider
    {
        readonly Dictionary<string, Type> _views = new Dictionary<string, Type>();
        readonly Dictionary<Type, Type> _viewModels = new Dictionary<Type, Type>();

        public void RegisterForNavigation<TView>(string name = null) where TView : Page
        {
            _views[name ?? typeof(TView).Name] = typeof(TView);
        }

        public void RegisterForNavigation<TView, TViewModel>(string name = null) where TView : Page
        {
            RegisterForNavigation<TView>(name);
            _viewModels[typeof(TView)] = typeof(TViewModel);
        }

        public object Resolve(Type type)
        {
            return Resolve(type, null);
        }

        // Builds the page registered under this name, and its view model bound to it unless the page declines one.
        public Page CreatePage(string name)
        {
            Type view;
            if (!_views.TryGetValue(name, out view))
            {
                throw new InvalidOperationException("No page is registered for navigation as " + name);
            }
            var page = (Page)Activator.CreateInstance(view);
            Type viewModel;
            if (!_viewModels.TryGetValue(view, out viewModel))
            {
                // Without an explicit pairing, the view model is found by swapping .Views. for
                // .ViewModels. in the page's own assembly and always appending ViewModel, whereas
                // Prism's default convention appends only Model when the page name already ends in
                // View.
                viewModel = view.Assembly.GetType(view.FullName.Replace(".Views.", ".ViewModels.") + "ViewModel");
            }
            if (ViewModelLocator.GetAutowireViewModel(page) != false && viewModel != null)
            {
                page.BindingContext = Resolve(viewModel, page);
            }
            return page;
        }

        object Resolve(Type type, Page page)
        {
            if (type == typeof(INavigationService))
            {
                return new PageNavigationService(this, page);
            }
            if (type == typeof(IPageDialogService))
            {
                return new PageDialogService();
            }
            var constructor = type.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
            return constructor.Invoke(constructor.GetParameters().Select(p => Resolve(p.ParameterType, page)).ToArray());
        }
    }

    sealed class NavigationResult : INavigationResult
    {
        public bool Success { get; set; }
        public Exception Exception { get; set; }
    }

    // Navigates from one page (or, for the application's own service, from nothing) as Prism does:
    // absolute paths "A/B" make a new main page; a relative name is pushed on the page's NavigationPage.
    sealed class PageNavigationService : INavigationService
    {
        static readonly HashSet<NavigationPage> Watched = new HashSet<NavigationPage>();
        static bool _popping;

        readonly Container _container;
        readonly Page _page;

        public PageNavigationService(Container container, Page page)
        {
            _container = container;
            _page = page;
        }

        public Task<INavigationResult> NavigateAsync(string name)
        {
            return NavigateAsync(name, null);
        }

        public Task<INavigationResult> NavigateAsync(string name, INavigationParameters parameters)
        {
            return Run(() =>
            {
                parameters = parameters ?? new NavigationParameters();
                var segments = name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
                var navigation = _page?.Parent as NavigationPage;
                if (_page == null || name.StartsWith("/") || navigation == null)
                {
                    var previous = Application.Current.MainPage;
                    var root = _container.CreatePage(segments[0]);
                    Initialize(root, parameters);
                    navigation = root as NavigationPage;
                    if (navigation != null)
                    {
                        Watch(navigation);
                        segments = segments.Skip(1).ToArray();
                    }
                    Application.Current.MainPage = root;
                    if (previous != null)
                    {
                        foreach (var page in Stack(previous).Reverse())
                        {
                            Destroy(page);
                        }
                    }
                    if (navigation == null)
                    {
                        NavigatedTo(root, parameters);
                        return;
                    }
                }
                foreach (var segment in segments)
                {
                    var page = _container.CreatePage(segment);
                    Initialize(page, parameters);
                    var from = navigation.CurrentPage;
                    navigation.PushAsync(page);
                    if (from != null)
                    {
                        Aware(from)?.OnNavigatedFrom(parameters);
                    }
                    NavigatedTo(page, parameters);
                }
            });
        }

        public Task<INavigationResult> GoBackAsync()
        {
            return GoBackAsync(null);
        }

        public Task<INavigationResult> GoBackAsync(INavigationParameters parameters)
        {
            return Run(() =>
            {
                // The page must sit directly in a NavigationPage; otherwise this cast throws and
                // Run returns a failed result, where Prism would also pop a modal page.
                var navigation = (NavigationPage)_page.Parent;
                _popping = true;
                try
                {
                    navigation.PopAsync();
                }
                finally
                {
                    _popping = false;
                }
                Left(_page, navigation, parameters ?? new NavigationParameters());
            });
        }

        public Task<INavigationResult> GoBackToRootAsync(INavigationParameters parameters = null)
        {
            return Run(() =>
            {
                var navigation = (NavigationPage)_page.Parent;
                var popped = navigation.Pages.Skip(1).Reverse().ToList();
                navigation.PopToRootAsync();
                parameters = parameters ?? new NavigationParameters();
                Aware(popped.FirstOrDefault())?.OnNavigatedFrom(parameters);
                foreach (var page in popped)
                {
                    Destroy(page);
                }
                NavigatedTo(navigation.RootPage, parameters);
            });
        }

        static Task<INavigationResult> Run(Action navigation)
        {
            try
            {
                navigation();
                return Task.FromResult<INavigationResult>(new NavigationResult { Success = true });
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("Navigation failed: " + exception);
                return Task.FromResult<INavigationResult>(new NavigationResult { Exception = exception });
            }
        }

        // The device's back button pops a page without this service: the lifecycle follows all the same.
        static void Watch(NavigationPage navigation)
        {
            if (Watched.Add(navigation))
            {
                navigation.Popped += (sender, e) =>
                {
                    if (!_popping)
                    {
                        Left(e.Page, navigation, new NavigationParameters());
                    }
                };
            }
        }

        static void Left(Page page, NavigationPage navigation, INavigationParameters parameters)
        {
            Aware(page)?.OnNavigatedFrom(parameters);
            Destroy(page);
            NavigatedTo(navigation.CurrentPage, parameters);
        }

        static IEnumerable<Page> Stack(Page page)
        {
            var navigation = page as NavigationPage;
            return navigation == null ? new[] { page } : new Page[] { navigation }.Concat(navigation.Pages);
        }

        static INavigatedAware Aware(Page page)
        {
            return (page?.BindingContext as INavigatedAware) ?? page as INavigatedAware;
        }

        static void Initialize(Page page, INavigationParameters parameters)
        {
            (page.BindingContext as IInitialize)?.Initialize(parameters);
        }

        static void NavigatedTo(Page page, INavigationParameters parameters)
        {
            Aware(page)?.OnNavigatedTo(parameters);
        }

        static void Destroy(Page page)
        {
            (page.BindingContext as IDestructible)?.Destroy();
        }
    }
}

namespace Prism.DryIoc
{
    public abstract class PrismApplication : PrismApplicationBase
    {
        protected PrismApplication(IPlatformInitializer initializer = null) : base(initializer)
        {
        }
    }
}
