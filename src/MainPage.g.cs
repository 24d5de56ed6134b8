// Stands for what the XAML build step generates from MainPage.xaml.
using System;
using System.Windows;
using Telerik.Windows.Controls;

namespace SilverlightApplication11
{
    public partial class MainPage
    {
        internal RadGridView ExampleGrid;

        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication11;component/MainPage.xaml", UriKind.Relative));
            this.ExampleGrid = (RadGridView)this.FindName("ExampleGrid");
        }
    }
}
