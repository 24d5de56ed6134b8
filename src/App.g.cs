// Stands for what the XAML build step generates from App.xaml.
using System;
using System.Windows;

namespace SilverlightApplication11
{
    public partial class App
    {
        public void InitializeComponent()
        {
            Application.LoadComponent(this, new Uri("/SilverlightApplication11;component/App.xaml", UriKind.Relative));
        }
    }
}
