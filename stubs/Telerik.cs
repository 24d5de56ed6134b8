// Stand-in for the Telerik grid and its drag and drop manager: only what this application uses,
// and the host's drag gesture.
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : Control
    {
        public const double RowHeight = 20;

        public object ItemsSource { get; set; }
        public object SelectedItem { get; set; }

        // Rows stand one under another below a header one row high, one for each current item.
        internal GridViewRow RowAt(Point point)
        {
            var items = (IList)ItemsSource;
            int index = (int)(point.Y / RowHeight) - 1;
            return index >= 0 && index < items.Count ? new GridViewRow { DataContext = items[index] } : null;
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : Control { }
}

namespace Telerik.Windows.Controls.DragDrop
{
    public enum DragStatus { DragQuery, DropPossible, DropImpossible, DropComplete, DragComplete, DragCancel }

    public class DragDropOptions
    {
        public UIElement Source, Destination;
        public object Payload, DragCue, ArrowCue;
        public DragStatus Status;
        public Point MouseClickPoint, CurrentDragPoint;
    }

    public class DragDropEventArgs(DragDropOptions options) : EventArgs
    {
        public DragDropOptions Options { get; } = options;

        /// <summary>
        /// In this stub only a GridViewRow of the source grid can be found, whatever T is, while
        /// Telerik's method looks up an element of type T under the point.
        /// </summary>
        public T GetElement<T>(Point point) where T : class => ((RadGridView)Options.Source).RowAt(point) as T;
    }

    public class DragDropQueryEventArgs(DragDropOptions options) : DragDropEventArgs(options)
    {
        public bool? QueryResult { get; set; }
    }

    public static class RadDragAndDropManager
    {
        private static readonly ConditionalWeakTable<UIElement, Handlers> Registered = new();

        public static void AddDragQueryHandler(UIElement element, EventHandler<DragDropQueryEventArgs> handler) => For(element).DragQuery += handler;
        public static void AddDragInfoHandler(UIElement element, EventHandler<DragDropEventArgs> handler) => For(element).DragInfo += handler;
        public static void AddDropQueryHandler(UIElement element, EventHandler<DragDropQueryEventArgs> handler) => For(element).DropQuery += handler;
        public static void AddDropInfoHandler(UIElement element, EventHandler<DragDropEventArgs> handler) => For(element).DropInfo += handler;

        private static Handlers For(UIElement element) => Registered.GetOrCreateValue(element);

        public static ContentControl GenerateArrowCue() => new();

        // The host's mouse: press on the grid, drag over it and release, in the grid's pixels.
        public static void Drag(RadGridView grid, Point press, Point release)
        {
            Handlers handlers = For(grid);
            grid.SelectedItem = grid.RowAt(press)?.DataContext ?? grid.SelectedItem;
            var options = new DragDropOptions { Source = grid, MouseClickPoint = press };
            var dragQuery = new DragDropQueryEventArgs(options);
            handlers.DragQuery?.Invoke(grid, dragQuery);
            if (dragQuery.QueryResult != true)
            {
                return;
            }
            options.Destination = grid;
            options.CurrentDragPoint = release;
            var dropQuery = new DragDropQueryEventArgs(options);
            handlers.DropQuery?.Invoke(grid, dropQuery);
            bool possible = dropQuery.QueryResult == true;
            options.Status = possible ? DragStatus.DropPossible : DragStatus.DropImpossible;
            handlers.DropInfo?.Invoke(grid, new DragDropEventArgs(options));
            if (possible)
            {
                options.Status = DragStatus.DropComplete;
                handlers.DropInfo?.Invoke(grid, new DragDropEventArgs(options));
            }
            options.Status = possible ? DragStatus.DragComplete : DragStatus.DragCancel;
            handlers.DragInfo?.Invoke(grid, new DragDropEventArgs(options));
        }

        private class Handlers
        {
            public EventHandler<DragDropQueryEventArgs> DragQuery, DropQuery;
            public EventHandler<DragDropEventArgs> DragInfo, DropInfo;
        }
    }
}
