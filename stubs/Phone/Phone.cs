// The phone stand-in: the phone's part and no more. It gives the app its own folders, starts it as a platform project does,
// runs its code on one UI thread, shows each screen as text once the app is idle, and carries out a user's actions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Prism;
using Prism.Ioc;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using XF.Material.Forms.UI;
using XF.Material.Forms.UI.Dialogs;

namespace PhoneStandIn
{
    // What the platform project registers: nothing of its own.
    public class PlatformInitializer : IPlatformInitializer
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
        }
    }

    public class Phone
    {
        readonly UiThread _ui = new UiThread();
        readonly List<AlertArguments> _alerts = new List<AlertArguments>();

        // Installs and starts the app, with the phone's storage in dataFolder (kept between starts).
        public Phone(string dataFolder)
        {
            var appFolder = Path.Combine(Path.GetFullPath(dataFolder), typeof(VeldaRa.App).Assembly.GetName().Name);
            Directory.CreateDirectory(Path.Combine(appFolder, "Documents"));
            Environment.SetEnvironmentVariable("HOME", appFolder);
            Xamarin.Essentials.Platform.Init(typeof(VeldaRa.App).Assembly, Path.Combine(appFolder, "Library"));
            AlertArguments.Show = alert => _alerts.Add(alert);
            Do(() => App = new VeldaRa.App(new PlatformInitializer()));
        }

        public VeldaRa.App App { get; private set; }

        public AlertArguments Alert
        {
            get { return _alerts.FirstOrDefault(a => !a.Result.Task.IsCompleted); }
        }

        // Runs code on the UI thread, as the platform does, and returns once the app is idle.
        public string Do(Action action)
        {
            _ui.Run(action, () => Alert != null, () => MaterialDialog.Instance.Current != null);
            return Screen();
        }

        // One user action: tap TEXT, type PLACEHOLDER=TEXT, pick N, choose ITEM, back (which cancels an open alert).
        public string Do(string action)
        {
            var space = action.IndexOf(' ');
            var verb = space < 0 ? action : action.Substring(0, space);
            var argument = space < 0 ? "" : action.Substring(space + 1);
            Action step;
            switch (verb)
            {
                case "tap":
                    step = Tap(argument);
                    break;
                case "type":
                    var equals = argument.IndexOf('=');
                    var input = Visible().OfType<InputView>().FirstOrDefault(v => v.Placeholder == argument.Substring(0, equals));
                    step = input == null ? null : (Action)(() => input.Text = argument.Substring(equals + 1));
                    break;
                case "pick":
                    int row;
                    var rows = Visible().OfType<ListView>().SelectMany(l => l.TemplatedItems.Select(c => new { List = l, Item = c.BindingContext })).ToList();
                    step = !int.TryParse(argument, out row) || row < 1 || row > rows.Count ? null : (Action)(() => rows[row - 1].List.SelectedItem = rows[row - 1].Item);
                    break;
                case "choose":
                    var picker = Visible().OfType<Picker>().FirstOrDefault(p => p.ItemsSource != null && p.ItemsSource.Contains(argument));
                    step = picker == null ? null : (Action)(() => picker.SelectedItem = argument);
                    break;
                case "back":
                    var alert = Alert;
                    step = alert != null ? () => alert.SetResult(false) : (Action)(() => Application.Current.MainPage.SendBackButtonPressed());
                    break;
                default:
                    throw new ArgumentException("Unknown action: " + action);
            }
            if (step == null)
            {
                throw new ArgumentException("Nothing on the screen for: " + action);
            }
            return Do(step);
        }

        Action Tap(string text)
        {
            var alert = Alert;
            if (alert != null)
            {
                if (text == alert.Accept)
                {
                    return () => alert.SetResult(true);
                }
                return text == alert.Cancel ? (Action)(() => alert.SetResult(false)) : null;
            }
            foreach (var element in Visible())
            {
                var button = element as Button;
                if (button != null && Matches(button.Text, text))
                {
                    return button.SendClicked;
                }
                var card = element as MaterialCard;
                if (card != null && Texts(card).Any(t => Matches(t, text)))
                {
                    return card.SendClicked;
                }
            }
            return null;
        }

        // "Read our Terms..." stands for a text that starts so.
        static bool Matches(string shown, string text)
        {
            return shown == text || text.EndsWith("...") && shown != null && shown.StartsWith(text.Substring(0, text.Length - 3));
        }

        // The screen as text: the title bar, each visible element in order, then an open alert.
        public string Screen()
        {
            var text = new StringBuilder();
            var page = CurrentPage();
            if (page != null && NavigationPage.GetHasNavigationBar(page))
            {
                var titleView = NavigationPage.GetTitleView(page);
                text.AppendLine("== " + (titleView != null ? string.Join(" ", Texts(titleView)) : page.Title) + " ==");
            }
            int row = 0;
            foreach (var element in Visible())
            {
                var line = Show(element, ref row);
                if (!string.IsNullOrEmpty(line))
                {
                    text.AppendLine(line);
                }
            }
            var alert = Alert;
            if (alert != null)
            {
                text.AppendLine("!! " + alert.Title + ": " + alert.Message);
                text.AppendLine("!! " + (alert.Accept == null ? "" : "[" + alert.Accept + "] ") + "[" + alert.Cancel + "]");
            }
            return text.ToString();
        }

        static string Show(Element element, ref int row)
        {
            if (element is Label label)
            {
                return LabelText(label);
            }
            if (element is Button button)
            {
                return "[" + button.Text + "]" + (button.IsEnabled ? "" : " (disabled)");
            }
            if (element is Image image && image.Source != null)
            {
                return "(" + image.Source + ")";
            }
            if (element is VeldaRa.Control.PdfWebView pdf)
            {
                return "(" + pdf.Uri + ")";
            }
            if (element is InputView input)
            {
                return "<" + input.Placeholder + ": " + input.Text + ">";
            }
            if (element is Picker picker)
            {
                var items = picker.ItemsSource == null ? "" : string.Join(" | ", picker.ItemsSource.Cast<object>().Select(i => Equals(i, picker.SelectedItem) ? "*" + i : i.ToString()));
                return "{" + picker.Title + ": " + items + "}";
            }
            if (element is ListView list)
            {
                var lines = new List<string>();
                foreach (var cell in list.TemplatedItems)
                {
                    lines.Add(++row + ". " + string.Join(" ", Texts(cell)));
                }
                return string.Join(Environment.NewLine, lines);
            }
            return null;
        }

        static string LabelText(Label label)
        {
            return label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
        }

        static IEnumerable<string> Texts(Element element)
        {
            return Walk(element).Select(e => e is Label label ? LabelText(label) : e is Image image && image.Source != null ? image.Source.ToString() : null).Where(t => !string.IsNullOrEmpty(t));
        }

        Page CurrentPage()
        {
            var main = Application.Current?.MainPage;
            return main is NavigationPage navigation ? navigation.CurrentPage : main;
        }

        IEnumerable<Element> Visible()
        {
            var page = CurrentPage();
            return page is ContentPage content && content.Content != null ? Walk(content.Content) : Enumerable.Empty<Element>();
        }

        static IEnumerable<Element> Walk(Element element)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return element;
            foreach (var child in element.LogicalChildren)
            {
                foreach (var descendant in Walk(child))
                {
                    yield return descendant;
                }
            }
        }
    }

    // The UI thread: runs posted work in order; the app is idle when nothing is queued, every async void it
    // started has finished and no loading dialog shows, or when an alert waits for an answer.
    sealed class UiThread : SynchronizationContext
    {
        readonly Queue<Action> _queue = new Queue<Action>();
        int _operations;

        public override void Post(SendOrPostCallback callback, object state)
        {
            lock (_queue)
            {
                _queue.Enqueue(() => callback(state));
                Monitor.PulseAll(_queue);
            }
        }

        public override void Send(SendOrPostCallback callback, object state)
        {
            callback(state);
        }

        public override SynchronizationContext CreateCopy()
        {
            // Returns this same instance, so every copy shares one queue and one operation count;
            // the base SynchronizationContext returns a new plain context instead.
            return this;
        }

        public override void OperationStarted()
        {
            Interlocked.Increment(ref _operations);
        }

        public override void OperationCompleted()
        {
            lock (_queue)
            {
                _operations--;
                Monitor.PulseAll(_queue);
            }
        }

        public void Run(Action action, Func<bool> alertOpen, Func<bool> loading)
        {
            var previous = Current;
            SetSynchronizationContext(this);
            try
            {
                Post(state => action(), null);
                while (true)
                {
                    Action next;
                    lock (_queue)
                    {
                        while (_queue.Count == 0)
                        {
                            if (Volatile.Read(ref _operations) == 0 && !loading() || alertOpen())
                            {
                                return;
                            }
                            if (!Monitor.Wait(_queue, TimeSpan.FromSeconds(60)))
                            {
                                throw new TimeoutException("The app did not become idle within a minute.");
                            }
                        }
                        next = _queue.Dequeue();
                    }
                    next();
                }
            }
            finally
            {
                SetSynchronizationContext(previous);
            }
        }
    }
}
