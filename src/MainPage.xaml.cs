/*
 * Shows 100 Person rows in a Telerik grid and lets the user reorder them by dragging a row onto
 * another row of the same grid. OnDragQuery starts a drag only over a row, making the selected
 * item the payload and building a cue from a resource template. OnDropQuery accepts a drop only
 * over a row with a Person payload. OnDropInfo recolors the cue and inserts the payload at the
 * target row, and OnDragInfo then removes any leftover source copy. The handlers share the grid's
 * ItemsSource, and the cleanup depends on DropComplete arriving before DragComplete.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Linq;
using System.Collections.Generic;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Telerik.Windows.Controls.GridView;

namespace SilverlightApplication11
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
            RadDragAndDropManager.AddDragQueryHandler(this.ExampleGrid, OnDragQuery);
            RadDragAndDropManager.AddDragInfoHandler(this.ExampleGrid, OnDragInfo);
            RadDragAndDropManager.AddDropQueryHandler(this.ExampleGrid, OnDropQuery);
            RadDragAndDropManager.AddDropInfoHandler(this.ExampleGrid, OnDropInfo);
            // OnDragInfo casts ItemsSource to ObservableCollection<Person> and OnDropInfo casts it
            // to IList<Person>, so the source must stay this collection type.
            this.ExampleGrid.ItemsSource = GetData();
        }

        private void OnDropInfo(object sender, DragDropEventArgs e)
        {
            RadGridView grid = e.Options.Destination as RadGridView;
            if (grid == null)
            {
                return;
            }
            IList<Person> customers = grid.ItemsSource as IList<Person>;
            Person customer = e.Options.Payload as Person;
            ContentControl cue = e.Options.DragCue as ContentControl;
            // The cue is the ContentControl built in OnDragQuery; it turns green or red on every
            // info event as the drop status changes.
            if (e.Options.Status == DragStatus.DropPossible)
            {
                cue.Foreground = new SolidColorBrush(Colors.Green);
            }
            else
            {
                cue.Foreground = new SolidColorBrush(Colors.Red);
            }
            // check for this because thus event is fired many times
            if (e.Options.Status == DragStatus.DropComplete)
            {
                GridViewRow row = e.GetElement<GridViewRow>(e.Options.CurrentDragPoint);
                if (row != null)
                {
                    // Example: dragging Person 2 (index 1) onto Person 5 (index 4) inserts it at
                    // 4, leaving [P1,P2,P3,P4,P2,P5]. Dragging Person 5 onto Person 2 removes it
                    // first, and since it lay after index 1, dropIndex stays valid.
                    int dropIndex = customers.IndexOf((Person)row.DataContext);
                    // Insert places the item before the target row. A source copy below it is
                    // removed here, one above it by OnDragInfo on DragComplete.
                    if (customers.IndexOf(customer) > dropIndex)
                    {
                        customers.Remove(customer);
                    }
                    customers.Insert(dropIndex, customer);
                }
            }
            
        }

        private void OnDropQuery(object sender, DragDropQueryEventArgs e)
        {
            RadGridView grid = e.Options.Destination as RadGridView;
            Person customer = e.Options.Payload as Person;
            GridViewRow row = null;
            if (grid != null)
            {
                row = e.GetElement<GridViewRow>(e.Options.CurrentDragPoint);
            }
            // A null payload, a drop outside a grid or a point between rows all reject the drop.
            e.QueryResult = customer != null && grid != null && row != null;
        }

        private void OnDragInfo(object sender, DragDropEventArgs e)
        {
            RadGridView grid = e.Options.Source as RadGridView;
            ObservableCollection<Person> customers = grid.ItemsSource as ObservableCollection<Person>;
            Person customer = e.Options.Payload as Person;
            // check for this because thus event is fired many times
            if (e.Options.Status == DragStatus.DragComplete)
            {
                // Only a payload that the drop left in the list twice is removed: the source copy.
                if (customer != null && customers.Count(c => c == customer) > 1)
                {
                    customers.Remove(customer);
                }
            }
                
        }
        protected virtual void OnDragQuery(object sender, DragDropQueryEventArgs e)
        {
            // The click point only gates the drag; the payload and cue come from SelectedItem, not
            // from the row under the point.
            e.QueryResult = e.GetElement<GridViewRow>(e.Options.MouseClickPoint) != null;
            switch (e.Options.Status)
            {
                case DragStatus.DragQuery:
                    if (e.QueryResult != null && e.QueryResult.Value)
                    {
                        e.QueryResult = true;
                        e.Options.Payload = this.ExampleGrid.SelectedItem;
                        ContentControl cue = new ContentControl();
                        cue.ContentTemplate = this.Resources["PersonDragTemplate"] as DataTemplate;
                        cue.Content = this.ExampleGrid.SelectedItem;
                        e.Options.DragCue = cue;
                        e.Options.ArrowCue = RadDragAndDropManager.GenerateArrowCue();
                    }
                    break;
            }
        }

        public ObservableCollection<Person> GetData()
        {
            IEnumerable<int> ints = Enumerable.Range(1, 100);
            // Names run "Person 1" to "Person 100", and each Age equals its number.
            List<Person> people = ints.Select((index) => new Person { Name = "Person " + index, Age = index }).ToList();
            return new ObservableCollection<Person>(people);
        }
    }

    /// <summary>
    /// Person does not override Equals, so IndexOf, Remove and Count compare references and match
    /// the exact dragged instance.
    /// </summary>
    public class Person
    {
        public string Name { get; set; }
        public int Age { get; set; }
    }
}
