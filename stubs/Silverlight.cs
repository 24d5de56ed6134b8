// Stand-in for the Silverlight runtime and its browser page: only what this application uses,
// and the host's Start and Run.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows.Documents { }
namespace System.Windows.Ink { }
namespace System.Windows.Media.Animation { }

namespace System.Windows
{
    public record struct Point(double X, double Y);

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();
        public Dictionary<string, object> Resources { get; } = new();
        public object DataContext { get; set; }
        public object FindName(string name) => Names.GetValueOrDefault(name);
    }

    public class DataTemplate { }

    public class StartupEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class Application
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly Dictionary<XNamespace, string> ClrNamespaces = new()
        {
            ["http://schemas.microsoft.com/winfx/2006/xaml/presentation"] = "System.Windows",
            ["http://schemas.telerik.com/2008/xaml/presentation"] = "Telerik.Windows.Controls",
        };

        public Application() { Current = this; }

        public static Application Current { get; private set; }
        public UIElement RootVisual { get; set; }
        public event EventHandler<StartupEventArgs> Startup;
        /// <summary>
        /// Exit handlers are dropped and never raised in this stub, unlike Silverlight, which
        /// raises Exit as the application shuts down.
        /// </summary>
        public event EventHandler Exit { add { } remove { } }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public void Start()
        {
            Deployment.Current.Dispatcher.BeginInvoke(() => Startup?.Invoke(this, new StartupEventArgs()));
            Deployment.Current.Dispatcher.Run();
        }

        internal bool Report(Exception exception)
        {
            var e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            UnhandledException?.Invoke(this, e);
            return e.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            var page = component as FrameworkElement;
            foreach (XElement element in XElement.Load(Assembly.Load(parts[0]).GetManifestResourceStream(parts[1])).Elements())
            {
                if (element.Name.LocalName.EndsWith(".Resources"))
                {
                    foreach (XElement resource in element.Elements())
                    {
                        // Only x:Key and x:Name are read from each element in this stub, while
                        // Silverlight's LoadComponent also applies the other attributes as
                        // property values.
                        page.Resources[(string)resource.Attribute(Xaml + "Key")] = Create(resource, page);
                    }
                }
                else
                {
                    ((UserControl)page).Content = (UIElement)Create(element, page);
                }
            }
        }

        // Makes an element of the stand-in type of its name; its children are not built.
        private static object Create(XElement element, FrameworkElement page)
        {
            object made = Activator.CreateInstance(typeof(Application).Assembly.GetTypes().Single(t =>
                t.Name == element.Name.LocalName && t.Namespace.StartsWith(ClrNamespaces[element.Name.Namespace])));
            if (element.Attribute(Xaml + "Name") is XAttribute name)
            {
                page.Names[name.Value] = made;
            }
            return made;
        }
    }

    public class Deployment
    {
        public static Deployment Current { get; } = new();
        public Dispatcher Dispatcher { get; } = new();
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> work = new();

        /// <summary>
        /// This stub's BeginInvoke returns nothing, unlike Silverlight's, which returns a
        /// DispatcherOperation.
        /// </summary>
        public void BeginInvoke(Action action) => work.Enqueue(action);

        // Runs the queued work until none is left; an exception that it lets out goes to the
        // application, and on only when no handler marked it handled.
        public void Run()
        {
            while (work.Count > 0)
            {
                try
                {
                    work.Dequeue()();
                }
                catch (Exception e) when (Application.Current.Report(e))
                {
                }
            }
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement { public Brush Foreground { get; set; } }

    public class ContentControl : Control
    {
        public object Content { get; set; }
        public DataTemplate ContentTemplate { get; set; }
    }

    public class UserControl : Control { public UIElement Content { get; set; } }
}

namespace System.Windows.Media
{
    public record struct Color(byte A, byte R, byte G, byte B);

    public static class Colors
    {
        public static Color Green => new(255, 0, 128, 0);
        public static Color Red => new(255, 255, 0, 0);
    }

    public class Brush { }

    public class SolidColorBrush(Color color) : Brush { public Color Color { get; } = color; }
}

namespace System.Windows.Browser
{
    public static class HtmlPage { public static HtmlWindow Window { get; } = new(); }

    // The page's window: its error console is standard error.
    public class HtmlWindow { public void Eval(string code) => Console.Error.WriteLine(code); }
}
