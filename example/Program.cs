// The host's part: starts the application, plays each argument as a drag, prints the rows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SilverlightApplication11;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;

var app = new App();
app.Start();
var grid = (RadGridView)((FrameworkElement)app.RootVisual).FindName("ExampleGrid");
foreach (string arg in args)
{
    double[] n = arg.Split(':', ',').Select(double.Parse).ToArray();
    Deployment.Current.Dispatcher.BeginInvoke(() => RadDragAndDropManager.Drag(grid, new Point(n[0], n[1]), new Point(n[2], n[3])));
}
Deployment.Current.Dispatcher.Run();
foreach (Person person in (IEnumerable<Person>)grid.ItemsSource)
{
    Console.WriteLine(person.Name + ", " + person.Age);
}
