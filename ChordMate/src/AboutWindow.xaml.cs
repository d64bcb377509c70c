/*
 * Sets the about box's version text when the window is built, adding the registered name read from
 * the running App or an unregistered notice when that name is null; the two handlers close the
 * window and open the product website.
 */
using System;
using System.Windows;

namespace ChordMate
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();

            string userName = (Application.Current as App).UserName;
            // A null name is the only case treated as unregistered, so an empty name still shows
            // the registered layout.
            if (userName == null)
            {
                VersionLabel.Text = "Version 1.03\nUnregistered";

                return;
            }

            VersionLabel.Text = "Version 1.03\n\nRegistered to\n" + userName;
        }

        void CloseWindow(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        void OpenWebsite(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.chordsoftware.example");
        }
    }
}
