using System;
using System.ComponentModel;
using System.Configuration;
using System.Windows;

namespace ChordMate
{
    /// <summary>
    /// A window whose placement is kept in settings: restored once the markup has set the default
    /// size, except on a first run, and stored when the window closes.
    /// </summary>
    public abstract class ConfigurableWindow : Window
    {
        IConfigurableWindowSettings _settings;

        protected abstract IConfigurableWindowSettings CreateSettings();

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);

            _settings = CreateSettings();
            if (_settings.IsFirstRun) return;

            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = _settings.WindowLocation.X;
            Top = _settings.WindowLocation.Y;
            Width = _settings.WindowSize.Width;
            Height = _settings.WindowSize.Height;
            WindowState = _settings.WindowState;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // A maximized window keeps its normal bounds in RestoreBounds; a minimized one comes
            // back as a normal window.
            Rect bounds = WindowState == WindowState.Normal ? new Rect(Left, Top, Width, Height) : RestoreBounds;
            _settings.WindowLocation = bounds.Location;
            _settings.WindowSize = bounds.Size;
            _settings.WindowState = WindowState == WindowState.Minimized ? WindowState.Normal : WindowState;
        }
    }

    /// <summary>
    /// Window settings read from and written to the named properties of a settings object.
    /// </summary>
    public class ConfigurableWindowSettings : IConfigurableWindowSettings
    {
        ApplicationSettingsBase _settings;
        string _isFirstRun, _location, _size, _state;

        public ConfigurableWindowSettings(ApplicationSettingsBase settings, string isFirstRun,
            string windowLocation, string windowSize, string windowState)
        {
            _settings = settings;
            _isFirstRun = isFirstRun;
            _location = windowLocation;
            _size = windowSize;
            _state = windowState;
        }

        public bool IsFirstRun
        {
            get { return (bool)_settings[_isFirstRun]; }
            set { _settings[_isFirstRun] = value; }
        }

        public Point WindowLocation
        {
            get { return (Point)_settings[_location]; }
            set { _settings[_location] = value; }
        }

        public Size WindowSize
        {
            get { return (Size)_settings[_size]; }
            set { _settings[_size] = value; }
        }

        public WindowState WindowState
        {
            get { return (WindowState)_settings[_state]; }
            set { _settings[_state] = value; }
        }
    }
}
