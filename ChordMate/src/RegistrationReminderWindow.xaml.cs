/*
 * Shows a license reminder whose text and buttons depend on the stored expiration date and
 * last-run time. Once the native window exists, a message hook greys out the system menu's Close
 * item. The user therefore leaves through the buttons: quit shuts the application down, evaluate
 * or a successful activation closes the window, and purchase opens a store page.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Diagnostics;

namespace ChordMate
{
	/// <summary>
	/// Interaction logic for RegistrationReminderWindow.xaml
	/// </summary>
	public partial class RegistrationReminderWindow : Window
	{
      [DllImport("user32.dll")]
      private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

      [DllImport("user32.dll")]
      private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

      private const uint MF_BYCOMMAND = 0x00000000;
      private const uint MF_GRAYED = 0x00000001;
      private const uint MF_ENABLED = 0x00000000;
      private const uint SC_CLOSE = 0xF060;

      /// <summary>The OnSourceInitialized override.</summary>
      /// <param name="e">
      /// The EventArgs.
      /// </param>
      protected override void OnSourceInitialized( EventArgs e )
      {
         base.OnSourceInitialized( e );
         // The HwndSource exists only once the native window is created, so the hook is attached
         // here rather than in the constructor.
         var source = PresentationSource.FromVisual( this ) as HwndSource;
         if ( source != null )
         {
            source.AddHook( this.hwndSourceHook );
         }
      }

      private const int WM_SHOWWINDOW = 0x00000018;
      private const int WM_CLOSE = 0x0010;

		public RegistrationReminderWindow()
		{
			this.InitializeComponent();

         // Both checks must pass: the license has not expired, and the clock is later than the
         // last recorded run. Setting the clock back before LastRun therefore lands in the expired
         // branch.
         if ( ( Properties.Settings.Default.LicenseExpirationDate > System.DateTime.Now ) &&
            ( Properties.Settings.Default.LastRun < System.DateTime.Now ) )
         {
            // Records this run's time, so a later start with an earlier clock counts as expired.
            Properties.Settings.Default.LastRun = System.DateTime.Now;
            string shortDate = Properties.Settings.Default.LicenseExpirationDate.ToShortDateString();
            LicenseExpirationText.Text = "Your license will expire on " + shortDate;
         }
         else
         {
            LicenseExpirationText.Text = "Your license has expired";
            EvaluateButton.IsEnabled = false;
            PurchaseLicenseButton.IsDefault = true;
         }
		}

      private void QuitApp( object sender, RoutedEventArgs e )
      {
         Application.Current.Shutdown();
      }

      private void Evaluate( object sender, RoutedEventArgs e ) 
      {
         this.Close();
      }

      private IntPtr hwndSourceHook( IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled )
      {
         IntPtr hMenu;
         switch ( msg )
         {
            case WM_SHOWWINDOW:
               // Passing false returns the window's current system menu so it can be changed in
               // place.
               hMenu = GetSystemMenu( hwnd, false ); // get a handle to this windows system menu
               if ( hMenu != IntPtr.Zero )
               {
                  // MF_BYCOMMAND is zero, so SC_CLOSE is read as a command id. This runs on each
                  // WM_SHOWWINDOW.
                  EnableMenuItem( hMenu, SC_CLOSE, MF_GRAYED ); // disable the close button
               }
               break;
         }
         // The message is left unhandled, so WPF still processes it normally.
         return IntPtr.Zero;
      }

      private void ActivateLicense( object sender, RoutedEventArgs e )
      {
         bool success = (Application.Current as App).ActivateLicense();
         // On failure the window stays open for another choice.
         if ( success )
         {
            this.Close();
         }
      }

      private void PurchaseLicense( object sender, RoutedEventArgs e )
      {
         Process.Start( "http://store.eSellerate.net/s.asp?s=STORE_ID_PLACEHOLDER&Cmd=BUY&SKURefnum=SKU_ID_PLACEHOLDER" );
      }
	}
}
