/*
 * Adds nothing to ViewModelBase; its constructor only hands the navigation service to the base
 * class.
 */
using Prism.Navigation;
using Prism.Services;

namespace VeldaRa.ViewModels
{
    public class VersionHistoryPageViewModel : ViewModelBase
    {
        public VersionHistoryPageViewModel(INavigationService navigationService, IPageDialogService dialogService) : base(navigationService)
        {
        }
    }
}
