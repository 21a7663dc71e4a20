/*
 * Base for Prism view models. BindableBase supplies SetProperty change notification, and the Prism
 * lifecycle hooks Initialize, OnNavigatedFrom, OnNavigatedTo and Destroy are empty virtual methods
 * that subclasses override as needed. The navigation service comes in through the constructor.
 */
using Prism.Mvvm;
using Prism.Navigation;

namespace VeldaRa.ViewModels
{
    public class ViewModelBase : BindableBase, IInitialize, INavigationAware, IDestructible
    {
        /// <summary>
        /// Set once in the constructor; the private setter stops subclasses from replacing it.
        /// </summary>
        protected INavigationService NavigationService
        {
            get;
            private set;
        }

        private string _title;
        public string Title
        {
            get { return _title; }
            set => SetProperty(ref _title, value);
        }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
        }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        public virtual void Destroy()
        {
        }
    }
}
