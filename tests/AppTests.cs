using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightApplication11;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.DragDrop;
using Xunit;

// One class, as Application.Current and the dispatcher are shared.
public class AppTests
{
    private readonly RadGridView grid;
    private readonly List<Color> cues = new();

    public AppTests()
    {
        var app = new App();
        app.Start();
        grid = (RadGridView)((FrameworkElement)app.RootVisual).FindName("ExampleGrid");
        // The drag cue's colour while the pointer is over the release point.
        RadDragAndDropManager.AddDropInfoHandler(grid, (sender, e) =>
        {
            // Skipping the completed drop means each gesture that passes the drag query adds
            // exactly one colour, taken from its DropPossible or DropImpossible event.
            if (e.Options.Status != DragStatus.DropComplete)
            {
                cues.Add(((SolidColorBrush)((ContentControl)e.Options.DragCue).Foreground).Color);
            }
        });
    }

    private List<Person> Rows => ((IEnumerable<Person>)grid.ItemsSource).ToList();

    // Row n lies between y = 20 n and 20 n + 20, below the header.
    private void Drag(double pressY, double releaseY) => RadDragAndDropManager.Drag(grid, new Point(10, pressY), new Point(10, releaseY));

    [Fact]
    public void StartListsTheHundredPeopleInOrder()
    {
        Assert.Equal(Enumerable.Range(1, 100).Select(i => "Person " + i + " " + i), Rows.Select(p => p.Name + " " + p.Age));
    }

    [Fact]
    public void DraggedRowGoesBeforeTheRowReleasedOnDownOrUpWithAGreenCue()
    {
        // The press at y 70 is index 70 / 20 - 1 = 2, which is age 3. The release at 150 is index
        // 6, which is age 7, so age 3 lands just before age 7.
        Drag(70, 150);
        Assert.Equal(new[] { 1, 2, 4, 5, 6, 3, 7, 8 }, Rows.Take(8).Select(p => p.Age));
        Drag(170, 50);
        // Pressing and releasing on the same row, index 0, leaves the order as it was but still
        // adds a cue.
        Drag(30, 30);

        Assert.Equal(new[] { 1, 8, 2, 4, 5, 6, 3, 7, 9 }, Rows.Take(9).Select(p => p.Age));
        Assert.Equal(Enumerable.Range(1, 100), Rows.Select(p => p.Age).Order());
        Assert.Equal(Enumerable.Repeat(Colors.Green, 3), cues);
    }

    [Fact]
    public void HeaderPressDragsNothingAndReleaseOffTheRowsChangesNothingWithARedCue()
    {
        List<Person> before = Rows;

        // y 5 gives index -1, the header, so no row is pressed. The empty cue list shows that the
        // drag never reached the drop query.
        Drag(5, 150);
        Assert.Empty(cues);
        // y 2030 gives index 100, one past the last of the 100 rows, so RowAt gives null for the
        // release.
        Drag(70, 2030);

        Assert.Equal(before, Rows);
        Assert.Equal(Colors.Red, Assert.Single(cues));
    }

    [Fact]
    public void ErrorLetOutOfQueuedWorkIsReportedToThePageAndTheWorkAfterItRuns()
    {
        var page = new StringWriter();
        TextWriter console = Console.Error;
        Console.SetError(page);
        bool ranAfter = false;
        Deployment.Current.Dispatcher.BeginInvoke(() => throw new InvalidOperationException("a \"b\"\r\nc"));
        Deployment.Current.Dispatcher.BeginInvoke(() => ranAfter = true);
        Deployment.Current.Dispatcher.Run();
        Console.SetError(console);

        Assert.True(ranAfter);
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'b'\\nc", page.ToString());
        Assert.EndsWith("\");" + Environment.NewLine, page.ToString());
    }
}
