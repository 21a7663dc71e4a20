// Stand-in for XF.Material: Material.Init, the loading dialog and MaterialCard (a Frame that runs a command when tapped).
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using XF.Material.Forms.UI.Dialogs.Configurations;

namespace XF.Material.Forms
{
    public static class Material
    {
        /// <summary>
        /// Empty in this stub; XF.Material's Init sets up its Material resources for the app.
        /// </summary>
        public static void Init(Application app)
        {
        }
    }
}

namespace XF.Material.Forms.UI
{
    public class MaterialCard : Frame
    {
        public static readonly BindableProperty ClickCommandProperty = BindableProperty.Create(nameof(ClickCommand), typeof(ICommand), typeof(MaterialCard));
        public static readonly BindableProperty ClickCommandParameterProperty = BindableProperty.Create(nameof(ClickCommandParameter), typeof(object), typeof(MaterialCard));
        public static readonly BindableProperty IsClickableProperty = BindableProperty.Create(nameof(IsClickable), typeof(bool), typeof(MaterialCard), true);
        public static readonly BindableProperty ElevationProperty = BindableProperty.Create(nameof(Elevation), typeof(int), typeof(MaterialCard), 1);

        public ICommand ClickCommand
        {
            get { return (ICommand)GetValue(ClickCommandProperty); }
            set { SetValue(ClickCommandProperty, value); }
        }

        public object ClickCommandParameter
        {
            get { return GetValue(ClickCommandParameterProperty); }
            set { SetValue(ClickCommandParameterProperty, value); }
        }

        public bool IsClickable
        {
            get { return (bool)GetValue(IsClickableProperty); }
            set { SetValue(IsClickableProperty, value); }
        }

        public int Elevation
        {
            get { return (int)GetValue(ElevationProperty); }
            set { SetValue(ElevationProperty, value); }
        }

        // A tap on the card.
        public void SendClicked()
        {
            if (IsClickable && IsEnabled && ClickCommand != null && ClickCommand.CanExecute(ClickCommandParameter))
            {
                ClickCommand.Execute(ClickCommandParameter);
            }
        }
    }
}

namespace XF.Material.Forms.UI.Dialogs.Configurations
{
    public class MaterialLoadingDialogConfiguration
    {
        public Color BackgroundColor { get; set; }
        public Color MessageTextColor { get; set; }
        public Color TintColor { get; set; }
        public float CornerRadius { get; set; }
    }
}

namespace XF.Material.Forms.UI.Dialogs
{
    public interface IMaterialModalPage : IDisposable
    {
        string Message { get; }
    }

    public class MaterialDialog
    {
        public static MaterialDialog Instance { get; } = new MaterialDialog();

        // The loading dialog shown now, if any: the phone may show its message.
        public IMaterialModalPage Current { get; private set; }

        public Task<IMaterialModalPage> LoadingDialogAsync(string message, MaterialLoadingDialogConfiguration configuration = null)
        {
            // The configuration is ignored and nothing is shown: the dialog is only recorded as
            // Current until disposed, whereas XF.Material shows a modal loading popup that Dispose
            // dismisses.
            var dialog = new LoadingDialog(this, message);
            Current = dialog;
            return Task.FromResult<IMaterialModalPage>(dialog);
        }

        sealed class LoadingDialog : IMaterialModalPage
        {
            readonly MaterialDialog _owner;

            public LoadingDialog(MaterialDialog owner, string message)
            {
                _owner = owner;
                Message = message;
            }

            public string Message { get; }

            public void Dispose()
            {
                if (_owner.Current == this)
                {
                    _owner.Current = null;
                }
            }
        }
    }
}
