/*
 * Turns text typed into a search box into a search on the application's shared ChordFinder, shows
 * the results as a list of chord diagrams, and lets the user edit, save, select and rename sets of
 * filter rules. Persistent state lives in Properties.Settings.Default, while the finder, the chord
 * diagram resources and the tuning resources are shared through the App object and application
 * resources. Typing passes through OnSearchBoxChange and ResetAutoCompletionStrings, which
 * normalize the text and offer completions; Enter or the find button goes through
 * FindChordsInternal, and changes to the result collection reach SearchResultsChanged. Rule edits
 * reach RulesChanged and RuleChanged, which clear SelectedSavedRuleSet once the rules may no
 * longer match the chosen saved set. Shortcuts and menu actions are RoutedUICommands built in
 * InitCommands and handled by methods of this class.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BrideMex;

namespace ChordMate
{
    public partial class MainWindow: ConfigurableWindow
    {
        // child windows that cache state
        private ChordReferenceWindow _chordReferenceWindow;
        /// <summary>
        /// Created on first use by CreateCustomChordWindow and reused after that; it stays null
        /// until then, which RedrawCustomChordWindow checks before redrawing.
        /// </summary>
        private CustomChordWindow _customChordWindow;
        /// <summary>
        /// Reused across openings; ResetToDefaults closes it and sets this back to null, so the
        /// next opening builds a new window instead of showing one that holds pre-reset state.
        /// </summary>
        private GuitarSettingsWindow _guitarSettingsWindow;

        // element that had keyboard focus before starting to rename saved rule set
        private IInputElement _focusedElement;

        // WPF commands
        public static RoutedUICommand ResetToDefaultsCommand;
        /// <summary>
        /// These static fields get a new command object each time InitCommands runs, which is once
        /// per MainWindow construction.
        /// </summary>
        public static RoutedUICommand ShowChordReferenceCommand;
        public static RoutedUICommand ShowHideRuleEditorCommand;
        public static RoutedUICommand ShowCustomChordWindowCommand;
        public static RoutedUICommand StartNewSearchCommand;
        public static RoutedUICommand SortByMusicalQualityCommand;
        public static RoutedUICommand SortByEaseOfPlayCommand;
        public static RoutedUICommand SortByFretCommand;
        public static RoutedUICommand ShowOnlineTutorialCommand;
        public static RoutedUICommand ShowOnlineReferenceCommand;
        public static RoutedUICommand ShowGuitarSettingsWindowCommand;
        public static RoutedUICommand ShowAboutWindowCommand;
        public static RoutedUICommand CopyChordAsImageCommand;
        public static RoutedUICommand CopyChordAsTextCommand;
        public static RoutedUICommand CopyChordToCustomChordWindowCommand;
        public static RoutedUICommand IncreaseVolumeCommand;
        public static RoutedUICommand DecreaseVolumeCommand;
        public static RoutedUICommand IncreaseDiagramSizeCommand;
        public static RoutedUICommand DecreaseDiagramSizeCommand;

        // the backing field for SelectedSavedRuleSet below
        private NamedChordRuleSet _selectedSavedRuleSet;
        // completions for the SearchBox text, shown in the completion popup
        private List<string> SearchBoxAutoCompletionStrings
        {
            get;
            set;
        }
        // flag to skip OnSearchBoxChanged handling for internally made changes
        private bool _searchBoxInternalChange;

        /// <summary>
        /// Supplies the settings object that ties this window's location, size, state and first-run
        /// flag to the application settings.
        /// </summary>
        protected override IConfigurableWindowSettings CreateSettings()
        {
            return new MainWindowConfigSettings(this);
        }

        /// <summary>
        /// The key constants must match the setting properties that SaveWindowsPlacements writes
        /// directly: MainWindowLocation, MainWindowSize, MainWindowState and IsFirstRun.
        /// </summary>
        private class MainWindowConfigSettings : ConfigurableWindowSettings
        {
            private const string IS_FIRST_RUN = "IsFirstRun";
            private const string WINDOW_LOCATION = "MainWindowLocation";
            private const string WINDOW_SIZE = "MainWindowSize";
            private const string WINDOW_STATE = "MainWindowState";

            public MainWindowConfigSettings(Window window)
                : base(Properties.Settings.Default, IS_FIRST_RUN,
                WINDOW_LOCATION, WINDOW_SIZE, WINDOW_STATE)
            {
                // When the window closes, the first-run flag is cleared, so only the first session
                // sees IsFirstRun as true.
                window.Closed += delegate(object sender, System.EventArgs e)
                {
                    if (IsFirstRun) IsFirstRun = false;
                };
            }
        }

        /// <summary>
        /// Order matters here: commands are created before the markup loads, the finder's
        /// collections are attached, the saved rule set and search text are restored, and the
        /// collection handlers are attached just before DoSavedSearch so the restored search
        /// selects the first result, updates the description and checks the restored rules against
        /// the selected saved set.
        /// </summary>
        public MainWindow()
        {
            // InitCommands assigns the static command fields, so it runs before
            // InitializeComponent builds any element that could refer to them.
            InitCommands();

            InitializeComponent();

            // Every method in this class uses this same finder from the App object, so its Rules
            // and SearchResults collections are the single source for both lists shown here.
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            ChordList.ItemsSource = finder.SearchResults;
            RulesList.ItemsSource = finder.Rules;
            // The saved ChordOrder enum value is used directly as the order control's item index,
            // so enum members and control items must stay in the same order.
            ChordOrderControl.SelectedIndex = (int)Properties.Settings.Default.ChordOrder;

            // connect window components used by other classes
            DropSavedRuleSetManager.SavedRules = SavedRules;
            // The named controls are only assigned by InitializeComponent, so handing them to
            // these static helpers has to happen after that call.
            DropSavedRuleSetManager.LeftPane = LeftPane;
            NamedChordRuleSetTemplateSelector.Default.SavedRules = SavedRules;

            // set the selected saved rule set
            // note that the SelectedSavedRuleSet propery also takes care of making
            // all other NamedChordRuleSets unselected
            for (int i = 0; i < SavedRules.Items.Count && SelectedSavedRuleSet == null; i++)
            {
                // The loop condition stops at the first saved set whose IsSelected flag is set;
                // sets after it are not examined.
                NamedChordRuleSet ruleSet = SavedRules.Items[i] as NamedChordRuleSet;
                if (ruleSet.IsSelected) SelectedSavedRuleSet = ruleSet;
            }

            // OnSearchBoxChange fills and reads this list, so it must exist before the search text
            // is assigned below.
            SearchBoxAutoCompletionStrings = new List<string>();
            SearchBoxAutoCompletionList.ItemsSource = SearchBoxAutoCompletionStrings;

            // update chord finder with the saved chord spec
            SearchBox.Text = Properties.Settings.Default.ChordSpec;
            // The spec is only stored here; no search runs until DoSavedSearch at the end of the
            // constructor.
            finder.ChordSpec = SearchBox.Text;

            // set the search results using the saved rules
            // this needs to happen after the window is fully initialized
            List<ChordRule> rules = null;
            if (Properties.Settings.Default.ChordRuleSet != null)
            {
                // The saved rules are copied into a new list of the same length; when nothing was
                // saved, rules stays null and DoSavedSearch receives null.
                rules = new List<ChordRule>(Properties.Settings.Default.ChordRuleSet.Count);
                for (int i = 0; i < Properties.Settings.Default.ChordRuleSet.Count; ++i)
                {
                    rules.Add(Properties.Settings.Default.ChordRuleSet[i]);
                }
            }

            // update diagram title
            ChordDiagramData diagramData = FindResource("ChordDiagramData") as ChordDiagramData;
            // The diagram title follows the search text, the same way FindChordsInternal sets it
            // after each search.
            diagramData.Title = SearchBox.Text;

            // AutoCompletionPopup is open by default for some reason... so close it
            SearchBoxCompletionPopup.IsOpen = false;

            // Both handlers are attached before DoSavedSearch, so rules restored by that call are
            // compared with the saved set selected above, and restored results select the first
            // chord.
            finder.Rules.CollectionChanged += new NotifyCollectionChangedEventHandler(RulesChanged);
            finder.SearchResults.CollectionChanged += new NotifyCollectionChangedEventHandler(SearchResultsChanged);
            // An empty saved spec means no initial search, so the result list stays empty until
            // the user searches.
            if (SearchBox.Text.Length > 0) finder.DoSavedSearch(SearchBox.Text, rules);
        }

        /// <summary>
        /// Keeps the find button square, with both sides equal to the search box's rendered height,
        /// whenever that size changes.
        /// </summary>
        private void UpdateFindChordsButtonSize(object sender, SizeChangedEventArgs e)
        {
            FindChordsButton.Height = SearchBox.RenderSize.Height;
            FindChordsButton.Width = SearchBox.RenderSize.Height;
        }

        /// <summary>
        /// Intializes some commands (e.g. keyboard shortcuts) which are handled as
        /// executed events directly in this class, not in a subclass such as
        /// DiagramButtonBase
        /// </summary>
        private void InitCommands()
        {
            // ICommands linked in the .xaml
            this.CommandBindings.Add(new CommandBinding(App.ExitCommand, App.ExitCommandImpl));
            // The license commands are enabled according to App.UserName: activation only while it
            // is null, deactivation only while it is set.
            this.CommandBindings.Add(new CommandBinding(App.ActivateLicenseCommand,
                App.ActivateLicenseImpl, CanActivateLicense));
            this.CommandBindings.Add(new CommandBinding(App.DeactivateLicenseCommand,
                App.DeactivateLicenseImpl, CanDeactivateLicense));

            // ICommands not linked in the .xaml

            InputGestureCollection inputs = new InputGestureCollection();
            // Each command gets its own new gesture collection; an empty collection, as here,
            // means the command has no keyboard shortcut.
            ResetToDefaultsCommand = new RoutedUICommand("Reset to Defaults", "ResetToDefaultsCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ResetToDefaultsCommand, ResetToDefaults));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.L, ModifierKeys.Control));
            ShowChordReferenceCommand = new RoutedUICommand("Chord Reference", "ShowChordReferenceCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowChordReferenceCommand, ShowChordReference));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.R, ModifierKeys.Control));
            ShowHideRuleEditorCommand = new RoutedUICommand("Show/Hide Filter", "ShowHideRuleEditorCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowHideRuleEditorCommand, ShowHideRuleEditor));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.D, ModifierKeys.Control));
            ShowCustomChordWindowCommand = new RoutedUICommand("Custom Chord", "ShowCustomChordWindowCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowCustomChordWindowCommand, ShowCustomChordWindow));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.G, ModifierKeys.Control));
            ShowGuitarSettingsWindowCommand = new RoutedUICommand("Guitar Properties", "ShowGuitarSettingsWindowCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowGuitarSettingsWindowCommand, ShowGuitarSettingsWindow));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.F, ModifierKeys.Control));
            StartNewSearchCommand = new RoutedUICommand("New Search", "StartNewSearchCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(StartNewSearchCommand, StartNewSearch));

            inputs = new InputGestureCollection();
            // Ctrl+1, Ctrl+2 and Ctrl+3 on the main key row pick the three sort orders, matching
            // the ChordOrder values used by the handlers.
            inputs.Add(new KeyGesture(Key.D1, ModifierKeys.Control));
            SortByMusicalQualityCommand = new RoutedUICommand("Musical Quality", "SortByMusicalQualityCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(SortByMusicalQualityCommand, SortByMusicalQuality));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.D2, ModifierKeys.Control));
            SortByEaseOfPlayCommand = new RoutedUICommand("Ease of Play", "SortByEaseOfPlayCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(SortByEaseOfPlayCommand, SortByEaseOfPlay));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.D3, ModifierKeys.Control));
            SortByFretCommand = new RoutedUICommand("By Fret", "SortByFretCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(SortByFretCommand, SortByFret));

            inputs = new InputGestureCollection();
            ShowOnlineTutorialCommand = new RoutedUICommand("Online Tutorial", "ShowOnlineTutorialCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowOnlineTutorialCommand, ShowOnlineTutorial));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.F1));
            ShowOnlineReferenceCommand = new RoutedUICommand("Online Reference", "ShowOnlineReferenceCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowOnlineReferenceCommand, ShowOnlineReference));

            inputs = new InputGestureCollection();
            ShowAboutWindowCommand = new RoutedUICommand("About", "ShowAboutWindowCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(ShowAboutWindowCommand, ShowAboutWindow));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.C, ModifierKeys.Control));
            CopyChordAsImageCommand = new RoutedUICommand("Copy as Image", "CopyChordAsImageCommand", typeof(MainWindow), inputs);
            // All three copy commands share CanCopyChord, so they are disabled while no chord is
            // selected in the result list.
            this.CommandBindings.Add(new CommandBinding(CopyChordAsImageCommand, CopyChordAsImage, CanCopyChord));

            inputs = new InputGestureCollection();
            CopyChordAsTextCommand = new RoutedUICommand("Copy as Text", "CopyChordAsTextCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(CopyChordAsTextCommand, CopyChordAsText, CanCopyChord));

            inputs = new InputGestureCollection();
            CopyChordToCustomChordWindowCommand = new RoutedUICommand("Edit as Custom Chord", "CopyChordToCustomChordWindowCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(CopyChordToCustomChordWindowCommand, CopyChordToCustomChordWindow, CanCopyChord));

            inputs = new InputGestureCollection();
            // Bound to the keyboard's dedicated volume keys with no modifier; the handlers change
            // only the stored volume setting.
            inputs.Add(new KeyGesture(Key.VolumeUp));
            IncreaseVolumeCommand = new RoutedUICommand("Increase Volume", "IncreaseVolumeCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(IncreaseVolumeCommand, IncreaseVolume));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.VolumeDown));
            DecreaseVolumeCommand = new RoutedUICommand("Decrease Volume", "DecreaseVolumeCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(DecreaseVolumeCommand, DecreaseVolume));

            inputs = new InputGestureCollection();
            // Both the keypad key and the main-row key are bound, so Ctrl with either plus key
            // enlarges diagrams; the minus pair below mirrors this.
            inputs.Add(new KeyGesture(Key.Add, ModifierKeys.Control));
            inputs.Add(new KeyGesture(Key.OemPlus, ModifierKeys.Control));
            IncreaseDiagramSizeCommand = new RoutedUICommand("Increase Diagram Size", "IncreaseDiagramSizeCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(IncreaseDiagramSizeCommand, IncreaseDiagramSize));

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Subtract, ModifierKeys.Control));
            inputs.Add(new KeyGesture(Key.OemMinus, ModifierKeys.Control));
            DecreaseDiagramSizeCommand = new RoutedUICommand("Decrease Diagram Size", "DecreaseDiagramSizeCommand", typeof(MainWindow), inputs);
            this.CommandBindings.Add(new CommandBinding(DecreaseDiagramSizeCommand, DecreaseDiagramSize));
        }

        private void SetChordPlayStyle(object sender, RoutedEventArgs e)
        {
            // The menu item's Tag must hold the style number as a string; int.Parse throws if it
            // is missing or not a whole number.
            Properties.Settings.Default.DefaultArpeggioStyle = int.Parse((sender as MenuItem).Tag as string);
        }

        private void SearchResultsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Runs on every change to the result collection, so after any change that leaves items
            // the first chord is selected again, and the count text is rebuilt.
            if (ChordList.Items.Count > 0) ChordList.SelectedIndex = 0;
            UpdateSearchResultsDescription();
        }

        /// <summary>
        /// Example with search text "C7": no items gives "C7: no results found", one gives "C7: 1
        /// result", twelve give "C7: 12 results".
        /// </summary>
        private void UpdateSearchResultsDescription()
        {
            if (ChordList.Items.Count == 0)
            {
                SearchResultsDescription.Text = SearchBox.Text + ": no results found";
                return;
            }
            if (ChordList.Items.Count == 1)
            {
                SearchResultsDescription.Text = SearchBox.Text + ": 1 result";
                return;
            }
            SearchResultsDescription.Text = SearchBox.Text + ": " + ChordList.Items.Count + " results";
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // SelectAndFocusSearchResult does nothing when the list is empty or the first item's
            // container has not been generated yet.
            SelectAndFocusSearchResult(0);

            // A null UserName counts as unregistered, so the modal reminder appears on every load
            // until a user name is set.
            if (((ChordMate.App)System.Windows.Application.Current).UserName == null)
            {
                RunRegistrationReminder();
            }
        }

        private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A WPF Popup does not follow its owner's layout, so the completion popup is closed
            // rather than left at its old position after a resize or a state change.
            SearchBoxCompletionPopup.IsOpen = false;
        }

        private void OnWindowStateChanged(object sender, EventArgs e)
        {
            SearchBoxCompletionPopup.IsOpen = false;
        }

        private void ShowAboutWindow(object sender, ExecutedRoutedEventArgs e)
        {
            // Shown modally with this window as owner; control returns here only after it closes.
            AboutWindow aboutWindow = new AboutWindow();
            aboutWindow.Owner = this;
            aboutWindow.ShowDialog();
        }

        private void ShowChordReference(object sender, ExecutedRoutedEventArgs e)
        {
            // The reference window is created once, owned by this window, and shown modeless on
            // every later request.
            if (_chordReferenceWindow == null)
            {
                _chordReferenceWindow = new ChordReferenceWindow();
                _chordReferenceWindow.Owner = this;
            }
            _chordReferenceWindow.Show();
        }

        private void ShowCustomChordWindow(object sender, RoutedEventArgs e)
        {
            // Opens the custom chord window in its reset state, with no chord filled in.
            CreateCustomChordWindow();
        }

        /// <summary>
        /// Reset runs inside CreateCustomChordWindow first, so the title, chord text and label
        /// written afterwards are not wiped; the title ends focused and fully selected for
        /// retyping. The chord must not be null, since its ToString is called.
        /// </summary>
        public void OpenCustomChordWindow(GuitarChord chord, string title, string label)
        {
            CreateCustomChordWindow();
            _customChordWindow.TitleField.Text = title;
            _customChordWindow.TitleField.Focus();
            _customChordWindow.TitleField.SelectAll();
            _customChordWindow.ChordField.Text = chord.ToString();
            _customChordWindow.LabelField.Text = label;
            _customChordWindow.GenerateDiagram();
        }

        private void CreateCustomChordWindow()
        {
            // The window is built once and owned by this window, so it stays above it and is
            // reused on later calls.
            if (_customChordWindow == null)
            {
                _customChordWindow = new CustomChordWindow();
                _customChordWindow.Owner = this;
            }
            // Reset runs on every opening, so the window never keeps fields from a previous use.
            _customChordWindow.Reset();
            _customChordWindow.Show();
            _customChordWindow.TitleField.Focus();
        }

        private void ShowGuitarSettingsWindow(object sender, RoutedEventArgs e)
        {
            CreateGuitarSettingsWindow();
        }

        private void CreateGuitarSettingsWindow()
        {
            if (_guitarSettingsWindow == null)
            {
                // Built once and reused until ResetToDefaults closes it and clears the field.
                _guitarSettingsWindow = new GuitarSettingsWindow();
                _guitarSettingsWindow.Owner = this;
            }
            _guitarSettingsWindow.Show();
        }

        private void RunRegistrationReminder()
        {
            // Shown modally; the main window waits until the reminder is closed.
            RegistrationReminderWindow reminder = new RegistrationReminderWindow();
            reminder.Owner = this;
            reminder.ShowDialog();
        }

        /// <summary>
        /// Forwards license activation to the application object.
        /// </summary>
        private void ActivateLicense(object sender, System.Windows.RoutedEventArgs e)
        {
            ((ChordMate.App)System.Windows.Application.Current).ActivateLicense();
        }

        private void DeactivateLicense(object sender, System.Windows.RoutedEventArgs e)
        {
            ((ChordMate.App)System.Windows.Application.Current).DeactivateLicense();
        }

        /// <summary>
        /// Activation is offered only while no user name is known.
        /// </summary>
        private void CanActivateLicense(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ((ChordMate.App)System.Windows.Application.Current).UserName == null;
        }

        /// <summary>
        /// Deactivation is offered only once a user name is known, the exact opposite of
        /// CanActivateLicense.
        /// </summary>
        private void CanDeactivateLicense(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = !(((ChordMate.App)System.Windows.Application.Current).UserName == null);
        }

        private void SortByMusicalQuality(object sender, RoutedEventArgs e)
        {
            // The enum value is cast to the control's item index, the same mapping the constructor
            // and SetChordOrder use.
            ChordOrderControl.SelectedIndex = (int)ChordOrder.MusicalQuality;
        }

        private void SortByEaseOfPlay(object sender, RoutedEventArgs e)
        {
            ChordOrderControl.SelectedIndex = (int)ChordOrder.EaseOfPlay;
        }

        private void SortByFret(object sender, RoutedEventArgs e)
        {
            ChordOrderControl.SelectedIndex = (int)ChordOrder.ByFret;
        }

        private void ReorderChords(object sender, SelectionChangedEventArgs e)
        {
            // The order is read from the stored setting, not from the sender, so the setting must
            // already hold the new choice when the selection change arrives.
            ChordOrder order = Properties.Settings.Default.ChordOrder;
            SetChordOrder(order);
        }

        private void SetChordOrder(ChordOrder order)
        {
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            // Reordering happens inside the shared finder; the menu check marks and keyboard focus
            // are then brought in line with it.
            finder.SetChordOrder(order);

            // Every check mark is cleared, then the item at the enum's integer value is checked,
            // so the menu items must be listed in ChordOrder order.
            for (int i = 0; i < ChordOrderMenu.Items.Count; i++)
            {
                (ChordOrderMenu.Items[i] as MenuItem).IsChecked = false;
            }
            (ChordOrderMenu.Items[(int)order] as MenuItem).IsChecked = true;

            // After reordering, the first chord of the new order is selected and focused.
            SelectAndFocusSearchResult(0);
        }

        private void ResetToDefaults(object sender, RoutedEventArgs e)
        {
            // (re)set all settings to default
            System.Collections.Generic.List<NamedChordRuleSet> savedRules = Properties.Settings.Default.SavedRules;
            // These values are read before Reset because Reset returns every setting to its
            // default; saved filters, tunings, license data, installed version, last run time and
            // the user-info flag are written back right after.
            System.Collections.Generic.List<Tuning> tunings = Properties.Settings.Default.GuitarTunings;
            System.Collections.Generic.SortedList<string, string> licenseDict = Properties.Settings.Default.LicenseDict;
            System.DateTime expires = Properties.Settings.Default.LicenseExpirationDate;
            decimal installedVersion = Properties.Settings.Default.InstalledVersion;
            System.DateTime lastRun = Properties.Settings.Default.LastRun;
            bool addedUserInfo = Properties.Settings.Default.AddedUserInfo;
            Properties.Settings.Default.Reset();
            // restore a few settings that should not be reset to default
            SaveWindowsPlacements();
            // The call above writes the current placement back and clears IsFirstRun, so the reset
            // neither moves the window nor marks the next start as a first run.
            Properties.Settings.Default.SavedRules = savedRules;
            Properties.Settings.Default.GuitarTunings = tunings;
            Properties.Settings.Default.LicenseDict = licenseDict;
            Properties.Settings.Default.LicenseExpirationDate = expires;
            Properties.Settings.Default.InstalledVersion = installedVersion;
            Properties.Settings.Default.LastRun = lastRun;
            Properties.Settings.Default.AddedUserInfo = addedUserInfo;

            // The rule set and the tuning are rebuilt from defaults because Reset cleared the
            // settings they came from.
            NamedChordRuleSet ruleSet = ((ChordMate.App)System.Windows.Application.Current).InitDefaultChordRules(false);
            // The rebuilt default set is pushed into the finder and marked as the selected saved
            // set.
            SelectChordRuleSet(ruleSet);

            // Sound picks up the default instrument and volume now held in the settings.
            Sound.SetInstrument(Properties.Settings.Default.Instrument);
            Sound.SetVolume(Properties.Settings.Default.Volume);

            Tuning tuning = ((ChordMate.App)System.Windows.Application.Current).InitDefaultGuitarTunings(false);
            // The tuning object and its short description are published as application resources
            // under the keys this method and the constructor's caller share.
            System.Windows.Application.Current.Resources["Tuning"] = tuning;
            System.Windows.Application.Current.Resources["TuningShortDescription"] = tuning.ShortDescription;

            // close the guitar settings window, if it is open
            if (_guitarSettingsWindow != null)
            {
                // The guitar settings window holds pre-reset values, so it is closed and
                // forgotten; the next request creates a new one.
                _guitarSettingsWindow.Close();
                _guitarSettingsWindow = null;
            }

            (System.Windows.Application.Current.Resources["ChordDiagram"] as GuitarChordDiagram).MinNumberOfFrets =
                ChordMate.Properties.Settings.Default.ChordMaxNumberOfFrets;
            ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder.SetGuitar(tuning.Pitches,
                Properties.Settings.Default.NumberOfFrets, Properties.Settings.Default.CapoFret,
                Properties.Settings.Default.ChordMaxNumberOfFrets);

            // After the finder has the default pitches, fret count, capo fret and maximum span,
            // the current search text is searched again under the reset state.
            FindChords();
        }

        private void SaveWindowsPlacements()
        {
            // Writes position, size and state straight into the settings and marks the first run
            // as over; ResetToDefaults calls this right after Reset to restore those keys.
            Properties.Settings.Default.MainWindowLocation = new Point(Left, Top);
            Properties.Settings.Default.MainWindowSize = new Size(Width, Height);
            Properties.Settings.Default.MainWindowState = WindowState;
            Properties.Settings.Default.IsFirstRun = false;
        }

        private void ResizeDiagrams(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // One shared diagram resource draws every result, so changing its Size and refreshing
            // the list redraws all items; ChordList is null while the markup is still loading.
            GuitarChordDiagram chordDiagram = FindResource("ChordDiagram") as GuitarChordDiagram;
            chordDiagram.Size = Properties.Settings.Default.DiagramSize;
            if (ChordList != null) ChordList.Items.Refresh();
        }

        // careful - if the CustomChordWindow is constructed in the .xaml, this will crash because
        // _customChordWindow has not yet been initialized

        // this needs to be public because it is called from other WPF controls
        public void RedrawCustomChordWindow()
        {
            // Does nothing until the custom chord window has been opened at least once.
            if (_customChordWindow != null) _customChordWindow.RedrawDiagram();
        }

        private void SetVolume(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is truncated to an int before it reaches Sound.
            Sound.SetVolume((int)e.NewValue);
        }

        private void IncreaseVolume(object sender, RoutedEventArgs e)
        {
            // The step is one twentieth of the slider maximum, truncated: with a maximum of 100
            // the step is 5, and a volume of 97 would reach 102, so it is clamped to 100.
            int amount = (int)(VolumeControl.Maximum / 20.0);
            if (Properties.Settings.Default.Volume + amount < VolumeControl.Maximum)
            {
                Properties.Settings.Default.Volume += amount;
            }
            else
            {
                Properties.Settings.Default.Volume = (int)VolumeControl.Maximum;
            }
        }

        private void DecreaseVolume(object sender, RoutedEventArgs e)
        {
            // Same step as IncreaseVolume, clamped at zero: with step 5, a volume of 3 would fall
            // to -2, which is not above 0, so it becomes 0.
            int amount = (int)(VolumeControl.Maximum / 20.0);
            if (Properties.Settings.Default.Volume - amount > 0)
            {
                Properties.Settings.Default.Volume -= amount;
            }
            else
            {
                Properties.Settings.Default.Volume = 0;
            }
        }

        public void IncreaseDiagramSize(object sender, RoutedEventArgs e)
        {
            // The step is one twentieth of the slider's range, truncated: with a range of 50 to
            // 250 the step is 10, and a size of 245 would reach 255, so it is clamped to 250.
            int amount = (int)((DiagramSizeControl.Maximum - DiagramSizeControl.Minimum) / 20.0);
            if (Properties.Settings.Default.DiagramSize + amount < DiagramSizeControl.Maximum)
            {
                Properties.Settings.Default.DiagramSize += amount;
            }
            else
            {
                Properties.Settings.Default.DiagramSize = (int)DiagramSizeControl.Maximum;
            }
            // Resizing redraws the list items, so focus is put back on the selected item's
            // container when the list itself held focus.
            if (ChordList.IsFocused && ChordList.SelectedItem != null) FocusSearchResult(ChordList.SelectedIndex);
        }

        public void DecreaseDiagramSize(object sender, RoutedEventArgs e)
        {
            int amount = (int)((DiagramSizeControl.Maximum - DiagramSizeControl.Minimum) / 20.0);
            // Mirrors the increase but clamps at the minimum: with minimum 50 and step 10, a size
            // of 55 would fall to 45, which is not above 50, so it becomes 50.
            if (Properties.Settings.Default.DiagramSize - amount > DiagramSizeControl.Minimum)
            {
                Properties.Settings.Default.DiagramSize -= amount;
            }
            else
            {
                Properties.Settings.Default.DiagramSize = (int)DiagramSizeControl.Minimum;
            }
            if (ChordList.IsFocused && ChordList.SelectedItem != null) FocusSearchResult(ChordList.SelectedIndex);
        }

        private void StartNewSearch(object sender, RoutedEventArgs e)
        {
            // Focusing and selecting all the text lets the next keystroke replace the whole spec.
            SearchBox.Focus();
            SearchBox.SelectAll();
        }

        private void ShowChordSpecError(string error)
        {
            // A rejected spec is shown as red text with the message as tooltip; OnSearchBoxChange
            // clears this on the next edit.
            SearchBox.ToolTip = error;
            SearchBox.Foreground = System.Windows.Media.Brushes.Red;
        }

        private void ClearChordSpecError()
        {
            SearchBox.ToolTip = null;
            // Restores black text and removes the tooltip.
            SearchBox.Foreground = Brushes.Black;
        }

        private void FindChords(object sender, RoutedEventArgs e)
        {
            // Button click entry point for a search of the current box text.
            FindChordsInternal();
        }

        private void FindChords(object sender, KeyEventArgs e)
        {
            // Key handling for the search box: Enter searches, Down and Up move through the
            // completion list, Escape closes it; each handled key is marked handled so the box
            // does not also process it.
            if (e.Key == Key.Return)
            {
                FindChordsInternal();
                e.Handled = true;
            }
            else if (e.Key == Key.Down)
            {
                if (SearchBoxCompletionPopup.IsOpen)
                {
                    // With the popup open, Down advances the completion selection and stops at the
                    // last item.
                    if (SearchBoxAutoCompletionList.SelectedIndex < SearchBoxAutoCompletionList.Items.Count - 1)
                    {
                        ++SearchBoxAutoCompletionList.SelectedIndex;
                        SearchBoxAutoCompletionListSetFocus();
                    }
                }
                else
                {
                    // With the popup closed, Down rebuilds the completions for the current text
                    // and opens the list only if there is at least one.
                    ResetAutoCompletionStrings();
                    if (SearchBoxAutoCompletionStrings.Count > 0)
                    {
                        SearchBoxCompletionPopup.IsOpen = true;
                        SearchBoxAutoCompletionListSetFocus();
                    }
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Up)
            {
                if (SearchBoxCompletionPopup.IsOpen)
                {
                    // Up stops at the first completion and only acts while the popup is open.
                    if (SearchBoxAutoCompletionList.SelectedIndex > 0)
                    {
                        --SearchBoxAutoCompletionList.SelectedIndex;
                    }
                    SearchBoxAutoCompletionListSetFocus();
                }
                e.Handled = true;
            }
            else if (e.Key == Key.Escape)
            {
                // Escape only closes the popup; the search text is left as it is.
                SearchBoxCompletionPopup.IsOpen = false;
                e.Handled = true;
            }
        }

        private void SearchBoxAutoCompletionListSetFocus()
        {
            // The popup is opened before the item container is requested; the container can still
            // be null if the list has not generated it, and then focus stays where it was.
            SearchBoxCompletionPopup.IsOpen = true;
            ListBoxItem item = (ListBoxItem)
                SearchBoxAutoCompletionList.ItemContainerGenerator.ContainerFromIndex(SearchBoxAutoCompletionList.SelectedIndex);
            if (item != null)
            {
                item.Focus();
            }
        }

        // used from the Chord Type Reference
        internal void SetChordSpecAndSearch(string chordTypeSymbol)
        {
            // Keeps the root note that ChordFinder.GetRootNote finds in the current text and
            // appends the chosen type; with no root found "A" is used, so if the text is empty and
            // the symbol is "7" the search runs for "A7".
            string root = ChordFinder.GetRootNote(SearchBox.Text);
            if (root.Length == 0) root = "A";
            SearchBox.Text = root + chordTypeSymbol;
            FindChordsInternal();
        }

        public void FindChords()
        {
            FindChordsInternal();
        }

        private void FindChordsInternal()
        {
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            ChordDiagramData diagramData = FindResource("ChordDiagramData") as ChordDiagramData;

            // set the ChordFinder's spec, and remember the old 
            string oldSpec = finder.ChordSpec;
            // The previous spec is kept so a rejected one can be rolled back.
            finder.ChordSpec = SearchBox.Text;

            // update diagram title
            diagramData.Title = finder.ChordSpec;

            try
            {
                // Search throws InvalidChordSpecException for a spec it rejects, which skips the
                // completion commit and the focus change.
                finder.Search();
                CommitSearchBoxCompletion();
                SelectAndFocusSearchResult(0);
            }
            catch (InvalidChordSpecException ex)
            {
                // On rejection the text stays in the box in red, while the finder's spec and the
                // diagram title go back to the last accepted spec.
                ShowChordSpecError(ex.Message);
                finder.ChordSpec = oldSpec;
                diagramData.Title = oldSpec;
            }
        }

        /// <summary>
        /// called after a successful search, to move the caret to the end and close completion dropdown
        /// </summary>
        private void CommitSearchBoxCompletion()
        {
            // Moving the caret to the end clears any autofill selection left by OnSearchBoxChange.
            SearchBox.CaretIndex = SearchBox.Text.Length;
            SearchBoxCompletionPopup.IsOpen = false;
        }

        /// <summary>
        /// select and focus result item, used when results change
        /// </summary>
        /// <param name="index"></param>
        private void SelectAndFocusSearchResult(int index)
        {
            // Named controls are null until InitializeComponent has assigned them, and handlers
            // can call this before then.
            if (ChordList == null) return; // this is called during initialization, too soon
            
            // Out-of-range indexes are ignored, so calling this with 0 on an empty list does
            // nothing.
            if (index < 0 || index >= ChordList.Items.Count) return;
            ListBoxItem item = ChordList.ItemContainerGenerator.ContainerFromIndex(index) as ListBoxItem;
            if (item != null)
            {
                ChordList.SelectedIndex = index;
                item.Focus();
            }
        }

        private void FocusSearchResult(int index)
        {
            // Unlike SelectAndFocusSearchResult, this leaves the selection alone and has no range
            // check.
            ListBoxItem item = (ListBoxItem)ChordList.ItemContainerGenerator.ContainerFromIndex(index);
            if (item != null) item.Focus();
        }

        private void OnSearchBoxChange(object sender, TextChangedEventArgs e)
        {
            // Every Text assignment below raises this handler again; the flag makes those nested
            // calls return at once instead of recursing.
            if (_searchBoxInternalChange) return;
            _searchBoxInternalChange = true; // coarse-grained but it works for now

            ClearChordSpecError();

            // normalize the text: no lone space, upper case root note, sharp and flat symbols
            if (SearchBox.Text == " ") SearchBox.Text = ""; // a space with nothing after causes crashes
            // Only the first character is uppercased: typing "c" gives "C". Assigning Text resets
            // the caret, so its index is saved and put back.
            if (SearchBox.Text != "" && !char.IsUpper(SearchBox.Text[0]))
            {
                StringBuilder text = new StringBuilder(SearchBox.Text);
                text[0] = char.ToUpper(text[0]);
                int index = SearchBox.CaretIndex;
                SearchBox.Text = text.ToString();
                SearchBox.CaretIndex = index;
            }
            // App.ReplaceSharpsAndFlats runs after capitalization and before completions are
            // built, so the completions see its result.
            App.ReplaceSharpsAndFlats(SearchBox, true);
            // don't do the search as changes are being made
            // that's what Enter is for

            ResetAutoCompletionStrings();
            // The list pops up only for two or more completions; a single completion is filled
            // into the box below without showing the list.
            SearchBoxCompletionPopup.IsOpen = SearchBoxAutoCompletionStrings.Count > 1;

            // select completions if what was just typed is in the beginning of some completion
            if (SearchBoxAutoCompletionStrings.Count > 0)
            {
                SearchBoxAutoCompletionList.SelectedIndex = 0;

                // select completion if matching chord was found during a textentry
                bool textWasAdded = e.Changes.Count > 0 && e.Changes.ElementAt(e.Changes.Count - 1).AddedLength > 0;
                // Only the last change is checked for added text, so deleting never autofills.
                // Example: if the first completion is "Cm7" and typing makes the box "Cm", the box
                // becomes "Cm7" with "7" selected, so the next keystroke replaces it.
                if (textWasAdded && SearchBox.Text.Length < SearchBoxAutoCompletionStrings[0].Length)
                {
                    int selectIndex = SearchBox.Text.Length;
                    SearchBox.Text = SearchBoxAutoCompletionStrings[0];
                    SearchBox.Select(selectIndex, SearchBox.Text.Length - selectIndex);
                }
            }

            // Cleared only here; if anything above throws, the flag stays set and later text
            // changes are ignored.
            _searchBoxInternalChange = false;
        }

        private void SearchBoxAutoComplete(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex is -1 when the list has been cleared or nothing is chosen, so there is
            // nothing to copy.
            if (_searchBoxInternalChange || SearchBoxAutoCompletionList.SelectedIndex < 0) return;
            _searchBoxInternalChange = true;

            // Moving through the list writes each completion into the box; the flag stops
            // OnSearchBoxChange from rebuilding the list being navigated.
            SearchBox.Text = SearchBoxAutoCompletionStrings[SearchBoxAutoCompletionList.SelectedIndex];

            _searchBoxInternalChange = false;
        }

        private void FindChordsFromAutoComplete(object sender, MouseButtonEventArgs e)
        {
            // Mouse entry point: a click on a completion takes it and searches at once.
            FindChordsFromAutoComplete();
        }

        private void FindChordsFromAutoCompleteK(object sender, KeyEventArgs e)
        {
            // Enter on a completion takes it and searches; Escape returns to the box with the
            // caret at the end and closes the list.
            if (e.Key == Key.Return)
            {
                FindChordsFromAutoComplete();
            }
            else if (e.Key == Key.Escape)
            {
                SearchBox.Focus();
                SearchBox.CaretIndex = SearchBox.Text.Length;
                SearchBoxCompletionPopup.IsOpen = false;
            }
        }

        private void FindChordsFromAutoComplete()
        {
            // update text
            _searchBoxInternalChange = true; // in case it wasn't set already
            // Setting the flag keeps OnSearchBoxChange from rebuilding completions or autofilling
            // while the chosen text is written.
            SearchBox.Text = SearchBoxAutoCompletionStrings[SearchBoxAutoCompletionList.SelectedIndex];
            _searchBoxInternalChange = false;

            // The search then runs on exactly the chosen completion.
            FindChordsInternal();
        }

        private void ResetAutoCompletionStrings()
        {
            // common fn for TextChanged: reset completion strings
            if (SearchBox.Text.Length == 0) SearchBoxAutoCompletionStrings.Clear();
            else
            {
                string prefix;
                string text;
                // The root note, plus the app's flat or sharp symbol when that is the second
                // character, is the prefix; the rest is matched against chord type symbols.
                // Example: "B" + flat + "m" gives that two-character prefix and the text "m".
                if (SearchBox.Text.Length >= 2 && (SearchBox.Text[1] == App.flatChar || SearchBox.Text[1] == App.sharpChar))
                {
                    prefix = SearchBox.Text.Substring(0, 2);
                    text = SearchBox.Text.Substring(2);
                }
                else
                {
                    prefix = SearchBox.Text.Substring(0, 1);
                    text = SearchBox.Text.Substring(1);
                }

                ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;

                // rebuild the completions from the chord types
                SearchBoxAutoCompletionStrings.Clear();
                // Completions are built only when the first character is a note letter from A to
                // G; otherwise the list stays empty.
                if ('A' <= SearchBox.Text[0] && SearchBox.Text[0] <= 'G')
                {
                    foreach (ChordTypeInfo typeInfo in finder.ChordTypes)
                    {
                        // An empty remainder matches every symbol, so a bare "A" offers every
                        // chord type prefixed with "A".
                        if (typeInfo.Symbol.StartsWith(text))
                        {
                            SearchBoxAutoCompletionStrings.Add(prefix + typeInfo.Symbol);
                        }
                    }
                }
            }

            // all info in source collection, need to call refresh to visually update
            SearchBoxAutoCompletionList.Items.Refresh();
        }

        /// <summary>
        /// Keeps the rule change listeners up to date and unselects the selected
        /// saved rule set if the rules no longer match it.
        /// </summary>
        private void RulesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Remove PropertyChanges listeners from old rules
            if (e.OldItems != null)
            {
                // Removed rules lose their property listener so edits to them no longer clear the
                // selected saved set.
                foreach (ChordRule rule in e.OldItems)
                {
                    rule.PropertyChanged -= RuleChanged;
                }
            }

            // Add PropertyChanged listeners to the new rules
            if (e.NewItems != null)
            {
                foreach (ChordRule rule in e.NewItems)
                {
                    // New rules get a listener so any later edit to them unselects the saved set.
                    rule.PropertyChanged += RuleChanged;
                }
            }

            // check if the rules in the locked set have now changed
            // normally the collection is replaced, not the individual rules, because
            // there are no operations defined to update just one rule
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                // Any add, remove, replace or move counts as a manual edit, so no saved set stays
                // shown as selected.
                SelectedSavedRuleSet = null; // don't display a selected rule set button
            }
            else
            {
                // A Reset event carries no item lists, so every rule in the collection gets a
                // listener here.
                ObservableCollectionEx<ChordRule> rules = sender as ObservableCollectionEx<ChordRule>;

                // add listeners for the new rules because of Reset action
                foreach (ChordRule rule in rules)
                {
                    rule.PropertyChanged += RuleChanged;
                }

                // compare the new rules with the selected rules
                if (SelectedSavedRuleSet != null)
                {
                    // The rules still match only if counts are equal and each pair is Equals in
                    // order; for example, a saved set of three rules against two current rules is
                    // unselected without comparing any.
                    bool selected = rules.Count == SelectedSavedRuleSet.Rules.Count;
                    for (int i = 0; selected && i < rules.Count; i++)
                    {
                        if (!rules[i].Equals(SelectedSavedRuleSet.Rules[i])) selected = false;
                    }
                    if (!selected) SelectedSavedRuleSet = null; // don't display a selected rule set button
                }
            }
        }

        /// <summary>
        /// Any property change on any rule counts as a manual edit of the filter.
        /// </summary>
        private void RuleChanged(object sender, PropertyChangedEventArgs e)
        {
            // May have changed the rules manually, so don't display a selected
            // rule set button
            SelectedSavedRuleSet = null;
        }

        private void AddRule(object sender, RoutedEventArgs e)
        {
            // The clicked button's DataContext is the rule it belongs to; the new empty rule goes
            // right after it. If the rule is not in the list, IndexOf gives -1 and the new rule
            // goes to position 0.
            Button button = (Button)sender;
            ChordRule rule = (ChordRule)button.DataContext;
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            int index = finder.Rules.IndexOf(rule);
            finder.InsertEmptyRule(index + 1);
        }

        private void RemoveRule(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            ChordRule rule = (ChordRule)button.DataContext;
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            int index = finder.Rules.IndexOf(rule);
            // The rule to remove is found by its position in the finder's list.
            finder.RemoveRule(index);
        }

        private void ChangeChordRule(object sender, SelectionChangedEventArgs e)
        {
            // The first selection set on a combo box has no removed items, so it is skipped
            // instead of being reported to the finder as an edit.
            if (e.RemovedItems.Count == 0)
            {
                // Window initialization: don't mark modified because ChordFinder
                // constructor changed the rules
                return;
            }
            ComboBox rules = (ComboBox)sender;
            ChordRule rule = (ChordRule)rules.DataContext;
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            int index = finder.Rules.IndexOf(rule);
            // The combo box's selected value is the new choice for the rule at that position in
            // the finder's list.
            finder.ChangeRule(index, (ChordRuleChoice)rules.SelectedValue);
        }

        private void ShowHideRuleEditor(object sender, RoutedEventArgs e)
        {
            // Toggles between Visible and Collapsed, so a hidden editor takes no layout space.
            if (RuleEditor.Visibility == Visibility.Visible)
                RuleEditor.Visibility = Visibility.Collapsed;
            else
                RuleEditor.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clicking a saved set other than the selected one applies it; clicking the selected one
        /// starts renaming it.
        /// </summary>
        private void SetChordRules(object sender, RoutedEventArgs e)
        {
            Button button = (Button)sender;
            NamedChordRuleSet ruleSet = button.DataContext as NamedChordRuleSet;

            // if clicked on a different rule set, select it
            // otherwise, join with renaming behavior
            if (ruleSet != SelectedSavedRuleSet) SelectChordRuleSet(ruleSet);
            else RenameSavedRuleSet(sender, e);
        }

        private void SelectChordRuleSet(NamedChordRuleSet ruleSet)
        {
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            // The selection is set after the replacement, so whatever RulesChanged does while the
            // rule collection changes cannot undo the new selection.
            finder.ReplaceRules(ruleSet.Rules);

            SelectedSavedRuleSet = ruleSet;
            SelectAndFocusSearchResult(0);
        }

        private void SaveRuleSet(object sender, RoutedEventArgs e)
        {
            SaveRuleSetInternal();
        }

        private void RuleSetNameButtonMakeDefault(object sender, RoutedEventArgs e)
        {
            // While the name box has focus, the name button becomes the default button, so Enter
            // triggers it; RuleSetNameButtonMakeNotDefault undoes this.
            RuleSetNameButton.IsDefault = true;
        }

        private void RuleSetNameButtonMakeNotDefault(object sender, RoutedEventArgs e)
        {
            RuleSetNameButton.IsDefault = false;
        }

        private void SaveRuleSetInternal()
        {
            // An empty name does nothing, with no message.
            if (RuleSetName.Text.Length == 0) return;

            // don't allow saving with a default rule set name because
            // that would cause confusion with getting overwritten by
            // the default rule set
            if (((ChordMate.App)System.Windows.Application.Current).IsDefaultRuleSetName(RuleSetName.Text))
            {
                string message = "The name \"" + RuleSetName.Text + "\" is already in use " +
                    "by a default filter. Please use a different name.";
                System.Windows.MessageBox.Show(message, "Cannot Save Filter", System.Windows.MessageBoxButton.OK);
                return;
            }

            // The saved set is built from the finder's current rules at the moment of saving.
            List<ChordRule> rules = ConstructRuleSet();
            NamedChordRuleSet ruleSet = new NamedChordRuleSet(RuleSetName.Text, rules);
            bool performButtonAction = true;
            int index = ((ChordMate.App)System.Windows.Application.Current).FindChordRuleSet(RuleSetName.Text);
            // FindChordRuleSet returns -1 for a new name, which is appended; an existing name asks
            // before replacing it in place, keeping its position.
            if (index != -1)
            {
                string message = "Filter \"" + RuleSetName.Text + "\" already exists." +
                    " Do you want to replace it?";
                string caption = "Replace Saved Rules";
                MessageBoxResult result = System.Windows.MessageBox.Show(message, caption,
                    System.Windows.MessageBoxButton.YesNo);
                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    Properties.Settings.Default.SavedRules[index] = ruleSet;
                }
                else performButtonAction = false;
            }
            else
            {
                Properties.Settings.Default.SavedRules.Add(ruleSet);
            }

            // Declining the replacement leaves the name box, the list and the selection untouched.
            if (performButtonAction)
            {
                SavedRules.Items.Refresh();
                RuleSetName.Clear();
                // The new or replacing set becomes the selected one, matching the rules the finder
                // already holds.
                SelectedSavedRuleSet = ruleSet; // select the rule set
                               // user can rename the rule set if they want
            }
        }

        /// <summary>
        /// Builds a new list with one GetRule result for each position, in the finder's order.
        /// </summary>
        private List<ChordRule> ConstructRuleSet()
        {
            ChordFinder finder = ((ChordMate.App)System.Windows.Application.Current).SharedChordFinder;
            List<ChordRule> result = new List<ChordRule>(finder.Rules.Count);
            for (int i = 0; i < finder.Rules.Count; i++)
            {
                result.Add(finder.GetRule(i));
            }
            return result;
        }

        public NamedChordRuleSet SelectedSavedRuleSet
        {
            get { return _selectedSavedRuleSet; }
            set
            {
                // The saved rule set buttons are rendered according to IsSelected,
                // so keep IsSelected in sync with the selected rule set: unselect
                // the previous one, select the new one and redraw the buttons.
                if (_selectedSavedRuleSet != null) _selectedSavedRuleSet.IsSelected = false;

                _selectedSavedRuleSet = value;

                if (value != null) _selectedSavedRuleSet.IsSelected = true;

                SavedRules.Items.Refresh();
            }
        }

        private void PrepareMoveSavedRuleSet(object sender, MouseButtonEventArgs e)
        {
            // Marks the drag that may start here as a saved-rule-set drag for the drag manager.
            DragManager.DragDropID = DragManager.DragDropType.SavedRuleSet;
        }

        private void ShowDragImage(object sender, DragEventArgs e)
        {
            DragManager.ShowDragImage(e);
        }

        private void HideDragImage(object sender, DragEventArgs e)
        {
            DragManager.HideDragImage();
        }

        private void HighlightSavedRuleSetButton(object sender, ContextMenuEventArgs e)
        {
            Button button = sender as Button;
            // The button's Tag drives its look: "Selected" is left alone, other buttons get
            // "Highlighted" while their context menu is open.
            if ((string)button.Tag != "Selected") button.Tag = "Highlighted";
        }

        private void UnhighlightSavedRuleSetButton(object sender, ContextMenuEventArgs e)
        {
            Button button = sender as Button;
            // Clears only the highlight; a selected button keeps its "Selected" tag.
            if ((string)button.Tag != "Selected") button.Tag = null;
        }

        private void RemoveSavedRuleSet(object sender, RoutedEventArgs e)
        {
            NamedChordRuleSet ruleSet = (NamedChordRuleSet)((MenuItem)sender).DataContext;
            string message = "Are you sure that you want to delete filter \"" + ruleSet.Name + "\"?";
            string caption = "Delete Filter Confirmation";
            MessageBoxResult result = System.Windows.MessageBox.Show(message, caption,
                System.Windows.MessageBoxButton.YesNo);
            // Anything but Yes cancels the deletion.
            if (result != System.Windows.MessageBoxResult.Yes) return;

            // The set is removed from the stored list, and the list is refreshed because it does
            // not report the change itself.
            Properties.Settings.Default.SavedRules.Remove(ruleSet);
            SavedRules.Items.Refresh();
        }

        private void NewSavedRuleSet(object sender, RoutedEventArgs e)
        {
            // Shows the rule editor and clears the selection, so the current rules can be edited
            // and saved under a new name.
            RuleEditor.Visibility = Visibility.Visible;
            SelectedSavedRuleSet = null;
        }

        private void RenameSavedRuleSet(object sender, RoutedEventArgs e)
        {
            NamedChordRuleSet ruleSet = (NamedChordRuleSet)((FrameworkElement)sender).DataContext;
            // The template selector shows the edit template for the item at EditedIndex; -1
            // elsewhere in this class means no item is being renamed.
            NamedChordRuleSetTemplateSelector.Default.EditedIndex = SavedRules.Items.IndexOf(ruleSet);
        }

        private void FinishRenamingSavedRuleSet(object sender, RoutedEventArgs e)
        {
            // Ending the rename switches the item back to its normal template.
            NamedChordRuleSetTemplateSelector.Default.EditedIndex = -1;
        }

        private void StartRenamingSavedRuleSet(object sender, EventArgs e)
        {
            // Remembers what had focus so that finishing or cancelling the rename can give focus
            // back.
            _focusedElement = Keyboard.FocusedElement;
            TextBox textBox = sender as TextBox;
            textBox.SelectAll();
            textBox.Focus();
        }

        private void RenameSavedRuleSet(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // With an empty name every key except Escape is ignored, so an empty name can never be
            // committed.
            if (textBox.Text.Length == 0 && e.Key != Key.Escape) return;

            if (e.Key == Key.Return)
            {
                // don't allow saving with a default rule set name because
                // that would cause confusion with getting overwritten by
                // the default rule set
                if (((ChordMate.App)System.Windows.Application.Current).IsDefaultRuleSetName(textBox.Text))
                {
                    string message = "The name \"" + textBox.Text + "\" is already in use " +
                        "by a default filter. Please use a different name.";
                    System.Windows.MessageBox.Show(message, "Cannot Rename Filter", System.Windows.MessageBoxButton.OK);
                    return;
                }

                NamedChordRuleSet dataContext = textBox.DataContext as NamedChordRuleSet;
                // The new name is written straight into the saved set object, then the edit
                // template is closed and focus goes back.
                dataContext.Name = textBox.Text;
                NamedChordRuleSetTemplateSelector.Default.EditedIndex = -1;
                if (_focusedElement != null) _focusedElement.Focus();
            }
            else if (e.Key == Key.Escape)
            {
                // Escape closes the edit template without changing the name.
                NamedChordRuleSetTemplateSelector.Default.EditedIndex = -1;
                if (_focusedElement != null) _focusedElement.Focus();
            }
        }

        private void ChordListItemKeyDown(object sender, KeyEventArgs e)
        {
            GuitarChord chord = ((ListBoxItem)sender).Content as GuitarChord;
            // Space plays the chord of the focused item; the key is marked handled so the list
            // does not also act on it.
            if (e.Key == Key.Space)
            {
                DiagramButtonBase.PlayChordInternal(chord);
                e.Handled = true;
            }
            else if (e.Key == Key.Left)
            {
                // Left and Right move the selection one item at a time and stop at the ends,
                // replacing the list's own arrow-key handling.
                if (ChordList.SelectedIndex > 0) SelectAndFocusSearchResult(ChordList.SelectedIndex - 1);
                e.Handled = true;
            }
            else if (e.Key == Key.Right)
            {
                if (ChordList.SelectedIndex < ChordList.Items.Count - 1) SelectAndFocusSearchResult(ChordList.SelectedIndex + 1);
                e.Handled = true;
            }
        }

        private void PlayAndSelectChord(object sender, RoutedEventArgs e)
        {
            DiagramButtonBase button = sender as DiagramButtonBase;
            GuitarChord chord = button.DataContext as GuitarChord;

            // A click on a diagram selects its chord and moves keyboard focus to that item before
            // playing it.
            ChordList.SelectedItem = chord;
            ListBoxItem item = ChordList.ItemContainerGenerator.ContainerFromItem(chord) as ListBoxItem;
            item.Focus();

            DiagramButtonBase.PlayChordInternal(chord);
        }

        private void CanCopyChord(object sender, CanExecuteRoutedEventArgs e)
        {
            // Copying needs a selected chord; this also keeps OpenCustomChordWindow from receiving
            // null through the copy command.
            e.CanExecute = ChordList.SelectedItem != null;
        }

        // n.b. there's a copy that takes in a GuitarChord for calling programmatically
        // if you modify this you should modify both
        private void CopyChordAsImage(object sender, System.Windows.RoutedEventArgs e)
        {
            GuitarChord chord = ChordList.SelectedItem as GuitarChord;
            // Delegates to the static overload, with this window as the element that supplies the
            // diagram resources.
            CopyChordAsImage(chord, this);
        }

        public static void CopyChordAsImage(GuitarChord chord, FrameworkElement control)
        {
            // A null chord copies nothing.
            if (chord == null) return; // don't do anything if something went wrong

            GuitarChordDiagram chordDiagram = control.FindResource("ChordDiagram") as GuitarChordDiagram;
            ChordDiagramData diagramData = control.FindResource("ChordDiagramData") as ChordDiagramData;

            // Make a Drawing object for the current diagram.
            Drawing chordDrawing = chordDiagram.MakeDiagram(chord, diagramData.Title, diagramData.Label);

            // Make a container for the drawing that sets the bounds and background color.
            // WPF can't render a drawing object without a container, so just set the container
            // to the minimum size needed
            double containerWidth = chordDiagram.Width;
            // The bitmap is as wide as the diagram and as tall as its ExtendedHeight; both are
            // truncated to whole pixels below.
            double containerHeight = chordDiagram.ExtendedHeight;

            // Render the drawing to the bitmap.
            DrawingVisual chordImage = new DrawingVisual();
            DrawingContext drawingContext = chordImage.RenderOpen();
            // A white rectangle under the drawing gives the copied image an opaque background.
            drawingContext.DrawRectangle(Brushes.White, new Pen(), new Rect(0, 0, containerWidth, containerHeight));
            drawingContext.DrawDrawing(chordDrawing);
            drawingContext.Close();
            // Rendered at 96 DPI in premultiplied 32-bit BGRA.
            RenderTargetBitmap bitmap = new RenderTargetBitmap((int)containerWidth, (int)containerHeight,
                96, 96, PixelFormats.Pbgra32);
            bitmap.Render(chordImage);

            // Copy the bitmap to the Clipboard.
            // You can then paste it into any app that accepts a bitmap.
            System.Windows.Clipboard.SetImage(bitmap);
        }

        private void CopyChordAsText(object sender, System.Windows.RoutedEventArgs e)
        {
            GuitarChord chord = ChordList.SelectedItem as GuitarChord;
            CopyChordAsText(chord);
        }

        public static void CopyChordAsText(GuitarChord chord)
        {
            // A null chord copies nothing.
            if (chord == null) return;

            // The clipboard gets the chord's ToString text, the same text OpenCustomChordWindow
            // puts into the chord field.
            System.Windows.Clipboard.SetText(chord.ToString());
        }

        private void CopyChordToCustomChordWindow(object sender, System.Windows.RoutedEventArgs e)
        {
            GuitarChord chord = ChordList.SelectedItem as GuitarChord;
            ChordDiagramData diagramData = FindResource("ChordDiagramData") as ChordDiagramData;
            // The custom chord window receives the selected chord along with the current diagram
            // title and label.
            OpenCustomChordWindow(chord, diagramData.Title, diagramData.Label);
        }

        private void ShowOnlineTutorial(object sender, RoutedEventArgs e)
        {
            // Hands the tutorial page address to Process.Start, which opens it with the system's
            // default handler.
            System.Diagnostics.Process.Start("http://bridemex.com/windows/tutorial/basic_search.html");
        }

        private void ShowOnlineReference(object sender, RoutedEventArgs e)
        {
            // Opens the search box reference page the same way; F1 is bound to this command.
            System.Diagnostics.Process.Start("http://bridemex.com/windows/reference/search_box.html");
        }
    }
}
