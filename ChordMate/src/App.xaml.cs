/*
 * Validates a signed license kept in user settings, records activation and deactivation with a
 * remote server, seeds built-in chord rule sets and guitar tunings into settings, and sets up the
 * shared chord finder, sound output and chord diagram resources. OnStartup fixes the order:
 * license check, version and first-run bookkeeping, a one-time user-info post, TextBox class
 * handlers, then default rules and tunings, which must exist before SetCurrentTuning and SetGuitar
 * read them. UserName and UserEmail carry the license state; ValidateLicense sets them, and
 * ActivateLicense and RecordLicense read them. OnExit writes the finder's chord spec and rules
 * back into settings and saves them before closing sound and terminating the finder.
 */
using ChordMate.Properties;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using BrideMex;
using Microsoft.Win32;
using System.Xml;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;


namespace ChordMate
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Fields

        /// <summary>
        /// Taken from the "ChordFinder" application resource in OnStartup and null until then, so
        /// OnExit and SharedChordFinder rely on startup having finished.
        /// </summary>
        BrideMex.ChordFinder _chordFinder;
        /// <summary>
        /// Unicode flat and sharp signs that ReplaceSharpsAndFlats puts in place of typed '!', 'b'
        /// and '#'.
        /// </summary>
        public const char flatChar = '\u266D';
        public const char sharpChar = '\u266F';
        /// <summary>
        /// Stays null unless a license signature verifies; ActivateLicense treats null here as an
        /// invalid license file.
        /// </summary>
        public string UserName { get; set; }
        public string UserEmail { get; set; }

        /// <summary>
        /// Rebuilt on every InitDefaultChordRules call, even with namesOnly true, so
        /// IsDefaultRuleSetName works on every run and not just the first.
        /// </summary>
        HashSet<string> _defaultChordRulesNames;
        HashSet<string> _defaultTuningNames;

        #endregion

        #region License

        /// <summary>
        /// Parses two hex digits per output byte, so it expects an even-length string; for example
        /// "0A1F" gives bytes {0x0A, 0x1F}, which encode as "Ch8=".
        /// </summary>
        private string HexToBase64(string val)
        {
            var bytes = new byte[val.Length / 2];
            for (int i = 0, j = 0; i < val.Length; i += 2, j++)
            {
                bytes[j] = byte.Parse(val.Substring(i, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
            }

            return Convert.ToBase64String(bytes);
        }

        /// <summary>
        /// Builds an RSA public key from a hex modulus and exponent 3, concatenates the license
        /// values and checks the Base64 SIGNATURE entry as a SHA-1 signature over their UTF-8
        /// bytes. Only on success are NAME and EMAIL copied into UserName and UserEmail; any
        /// exception inside the try, such as a missing SIGNATURE key or malformed Base64, leaves
        /// the result false.
        /// </summary>
        internal void ValidateLicense(SortedList<string, string> license)
        {   
            bool isValidLicense = false;

            // Modulo n in hexadecimal, and e in Base64
            try
            {

                string mod = HexToBase64("B1485B176883A3093D09732CB65FBCEA4B93EF3B4ADEB714194F87A1ED6253DCD2D195762901515406B68B076D01DFA1AF6800E4409DC40B950F55B0543CA0AC141D94FEED1D95E2B5B3C2131AAA464DECB010C711057741D53C4FA6A6B2F5739382F3D6226F21AE7B6B710BA6C5E73454E18B51E029CDD4E17711F84ECE2E7D");
                // Exponent is the single byte 3, which Base64 encodes as "Aw==".
                string exp = Convert.ToBase64String(new byte[] { 3 });

                // FromXmlString expects both the modulus and the exponent as Base64 inside this
                // RSAKeyValue shape.
                var xmlKey = new StringBuilder("<RSAKeyValue><Modulus>");
                xmlKey.Append(mod);
                xmlKey.Append("</Modulus><Exponent>");
                xmlKey.Append(exp);
                xmlKey.Append("</Exponent></RSAKeyValue>");

                string keyString = xmlKey.ToString();

                RSACryptoServiceProvider rsaCryptoService = new RSACryptoServiceProvider();

                rsaCryptoService.FromXmlString(keyString);

                byte[] sigBytes = System.Convert.FromBase64String(license["SIGNATURE"]);
                string str = null;
                // A null string gives an empty builder.
                var stringBuilder = new StringBuilder(str);
                // SortedList enumerates in sorted key order, and values are joined with no
                // separator, so the signer must use the same order; for example EMAIL "a@b" and
                // NAME "Al" sign the text "a@bAl".
                foreach (var entry in license)
                {
                    if (entry.Key != "SIGNATURE")
                        stringBuilder.Append(entry.Value);
                }

                var msgBytes = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                // VerifyData returns false on a mismatched signature rather than throwing.
                isValidLicense = rsaCryptoService.VerifyData(msgBytes, "SHA1", sigBytes);
            }

            catch(Exception)
            {

            }

            if (isValidLicense == true)
            {
                // Successfully verified the signature
                UserName = license["NAME"];
                UserEmail = license["EMAIL"];
            }
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or the file cannot be read
        /// (GetLicenseDictFromFile shows its own message), when the signature fails, or when the
        /// server does not confirm. The license is stored only after all three steps succeed.
        /// </summary>
        public bool ActivateLicense()
        {
            var license = GetLicenseDictFromFile();
            if (license == null)
                return false;
            ValidateLicense(license);
            // UserName still null after validation means the signature did not verify.
            if (UserName == null)
            {
                MessageBox.Show("Invalid license file. Please contact support@activation.example.", "ChordMate");
                return false;
            }

            // Only after the server confirms is the license written to settings, so OnStartup can
            // revalidate it on later runs.
            if (RecordLicense(true))
            {
                ChordMate.Properties.Settings.Default.LicenseDict = license;
                ChordMate.Properties.Settings.Default.Save();
                System.Windows.MessageBox.Show("Thank you for activating ChordMate.", "ChordMate");
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Clears the stored license and shuts down only if the server confirms; on failure
        /// RecordLicense has already shown a message and the application keeps running.
        /// </summary>
        public void DeactivateLicense()
        {
            if (RecordLicense(false))
            {
                Settings.Default.LicenseDict = null;
                Settings.Default.Save();
                MessageBox.Show("Your license has been deactivated. You can now use it on another machine.","ChordMate");
                Shutdown();
            }
        }

        /// <summary>
        /// Posts an XML user_info document holding the network interface Id, the escaped name and
        /// email, license type "4" and an activate or deactivate func to the activation script.
        /// Success means the response body contains a fixed marker string; any network failure or
        /// other body returns false after a message.
        /// </summary>
        bool RecordLicense(bool activate)
        {
            // Holds the Id of the first listed network interface, not a hardware address; it is
            // null only when no interfaces are listed.
            string mac_addr = GetNetworkAddress();

            if (mac_addr == null)
            {
                MessageBox.Show("Cannot activate ChordMate because your computer is not connected to the Internet.", "ChordMate");
                return false;
            }
            
            string str = @"<?xml version=""1.0"" encoding=""UTF-8""?>";
            str += @"<user_info>";
            // The template has no other braces, so String.Format fills just these four
            // placeholders.
            str += @"<mac_addr>{0}</mac_addr><name>{1}</name><email>{2}</email><license_type>{3}</license_type>";
            str += activate ? @"<func>activate</func>" : @"<func>deactivate</func>";
            str += @"</user_info>";

            // SecurityElement.Escape turns characters such as '&' and '<' into entities, so a name
            // like "A&B" is sent as "A&amp;B" and the document stays well-formed.
            str = String.Format(str, mac_addr, System.Security.SecurityElement.Escape(UserName),
                System.Security.SecurityElement.Escape(UserEmail), "4");

            string responseString;
            try
            {
                var bytes = System.Text.Encoding.UTF8.GetBytes(str);

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://activation.example/cgi-bin/ChordMateActivation.php");
                // 10000 ms, i.e. 10 seconds, which applies to getting the request stream and to
                // GetResponse.
                request.Timeout = 10000;
                request.Method = "POST";
                // Set to the UTF-8 byte count, not the character count, because a name or email
                // with non-ASCII characters encodes to more bytes than characters.
                request.ContentLength = bytes.Length;

                var requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                var responseStream = response.GetResponseStream();
                StreamReader sr = new StreamReader(responseStream, System.Text.Encoding.UTF8);
                responseString = sr.ReadToEnd();
                sr.Close();
                responseStream.Close();
                response.Close();
            }
            catch(Exception)
            {
                // Reached on any exception, including a timeout and the WebException GetResponse
                // throws for an error HTTP status.
                MessageBox.Show("ChordMate detected a problem while communicating with the license server. Please try again later or contact support@activation.example.", "ChordMate");
                return false;
            }

            // The marker may appear anywhere in the body; any body without it counts as a refusal.
            string s = "qy92.m,xpwsu402nsgh-wjfycozwmr"; // positive response string
            if (responseString != null && responseString.Contains(s))
            {
                return true;
            }
            else
            {
                if (activate)
                    MessageBox.Show("Failed to activate license. Please contact support@activation.example.", "ChordMate");
                else MessageBox.Show("Failed to deactivate license. Please contact support@activation.example.", "ChordMate");
                return false;
            }

        }

        /// <summary>
        /// Returns the Id of whichever interface the platform lists first, without checking its
        /// status or type; null only for an empty list.
        /// </summary>
        string GetNetworkAddress()
        {
            NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();

            if (networkInterfaces.Length == 0) return null;

            return networkInterfaces[0].Id;
        }

        /// <summary>
        /// Reads key/value pairs in which each &lt;key&gt; element's text is followed by a
        /// &lt;string&gt; or &lt;data&gt; element holding the value; keys are upper-cased, so
        /// &lt;key&gt;Name&lt;/key&gt;&lt;string&gt;Al&lt;/string&gt; becomes "NAME" → "Al".
        /// Returns null silently when the dialog is cancelled. Returns null with a message on a
        /// parse error, a missing SIGNATURE, or duplicate keys after upper-casing (SortedList.Add
        /// throws and the catch handles it).
        /// </summary>
        SortedList<string, string> GetLicenseDictFromFile()
        {
 	        OpenFileDialog openFileDlg = new OpenFileDialog();
	        openFileDlg.DefaultExt = ".license";          // default file extension
	        openFileDlg.Filter = "License files (.license)|*.license";  // filter files by extension
					        
	        // Show open file dialog box
	        if (openFileDlg.ShowDialog() != true)
                return null;

            string couldNotReadLicenseStr = "Could not activate ChordMate because the license file is corrupted. Please contact support@activation.example.";
            try
            {
                string filepath = openFileDlg.FileName;

                var reader = new XmlTextReader(filepath);
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched.
                reader.XmlResolver = null;

                SortedList<string, string> license = new SortedList<string, string>();

                while (reader.Read())
                {
                    string key = null;
                    string val = null;

                    // Only handle elements.
                    // Get element name and switch on it.
                    if (reader.MoveToContent() == XmlNodeType.Element &&
                        reader.Name == "key")
                    {
                        // ReadString returns the key's text and leaves the reader on the closing
                        // tag, so the following Read and MoveToContent step over whitespace to the
                        // value element.
                        key = reader.ReadString();
                        // False means the document ended right after a key, which counts as
                        // corruption.
                        if (!reader.Read())
                        {
                            MessageBox.Show(couldNotReadLicenseStr, "ChordMate");
                            return null;
                        }
                        if (reader.MoveToContent() == XmlNodeType.Element)
                        {
                            // Value elements other than string or data leave val null, and that
                            // pair is skipped.
                            switch (reader.Name)
                            {
                                case "string":
                                case "data":
                                    val = reader.ReadString();
                                    break;
                            }
                        }
                        // ToUpper uses the current culture, so keys such as "signature" or
                        // "Signature" all match the upper-case names ValidateLicense reads.
                        if (key != null && val != null)
                            license.Add(key.ToUpper(), val);
                    }
                }

                // SIGNATURE is required because ValidateLicense indexes it directly.
                if (license.ContainsKey("SIGNATURE") == false)
                {
                    MessageBox.Show(couldNotReadLicenseStr, "ChordMate");
                    return null;
                }

                return license;
            }
            catch (Exception)
            {
                MessageBox.Show(couldNotReadLicenseStr, "ChordMate");
                return null;
            }

        }

        #endregion



        #region Settings

        /// <summary>
        /// Needs InitDefaultChordRules to have run, since the set is null before that.
        /// </summary>
        public bool IsDefaultRuleSetName(string name)
        {
            return _defaultChordRulesNames.Contains(name);
        }

        /// <summary>
        /// Needs InitDefaultGuitarTunings to have run for the same reason.
        /// </summary>
        public bool IsDefaultGuitarTuning(string name)
        {
            return _defaultTuningNames.Contains(name);
        }

        /// <summary>
        /// Linear search with case-sensitive ordinal name comparison; returns the first matching
        /// index or -1, and expects SavedRules to be non-null.
        /// </summary>
        public int FindChordRuleSet(string name)
        {
            for (int i = 0; i < ChordMate.Properties.Settings.Default.SavedRules.Count; i++)
            {
                if (ChordMate.Properties.Settings.Default.SavedRules[i].Name.Equals(name))
                    return i;
            }
            return -1;
        }

        public int FindGuitarTuning(string name)
        {
            for (int i = 0; i < ChordMate.Properties.Settings.Default.GuitarTunings.Count; i++)
            {
                if (ChordMate.Properties.Settings.Default.GuitarTunings[i].Name.Equals(name))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// With namesOnly false, each of the four built-in rule sets that is missing by name is
        /// appended to SavedRules (created if null); sets already stored under those names are kept
        /// unchanged. Root Position is then marked selected and returned. With namesOnly true it
        /// only records the names and returns null. OnStartup passes true whenever SavedRules
        /// already exists, so defaults are seeded only into a missing list.
        /// </summary>
        public NamedChordRuleSet InitDefaultChordRules(bool namesOnly)
        {
            if (!namesOnly)
                if (ChordMate.Properties.Settings.Default.SavedRules == null)
                    ChordMate.Properties.Settings.Default.SavedRules = new List<NamedChordRuleSet>();

            _defaultChordRulesNames = new HashSet<string>();

            // May be null when namesOnly is true and no list exists; it is used only inside the
            // !namesOnly branches.
            var rulesList = ChordMate.Properties.Settings.Default.SavedRules;

            // Open chords

            int index;
            var name = "Open Chords";

            if (!namesOnly)
            {
                index = FindChordRuleSet(name);
                if (index == -1)
                {
                    var rules = new List<ChordRule>();

                    rules.Add(new InversionChordRule(InversionChoice.RootInversionOnly));
                    rules.Add(new SilentStringsChordRule(SilentStringsChoice.AllowSilent));
                    // Restricts the start fret to at most 1, on top of the root-only and no-barre
                    // rules.
                    rules.Add(new StartFretChordRule(FretComparisonChoice.NotGreaterThan, 1));
                    rules.Add(new NoBarreChordRule());

                    rulesList.Add(new NamedChordRuleSet(name, rules));
                }
            }

            _defaultChordRulesNames.Add(name);

            // No Barre

            name = "No Barre";
            if (!namesOnly)
            {
                index = FindChordRuleSet(name);
                if (index == -1)
                {
                    var rules = new List<ChordRule>();

                    rules.Add(new InversionChordRule(InversionChoice.RootInversionOnly));
                    rules.Add(new SilentStringsChordRule(SilentStringsChoice.AllowSilent));
                    rules.Add(new NoBarreChordRule());

                    rulesList.Add(new NamedChordRuleSet(name, rules));
                }
            }

            _defaultChordRulesNames.Add(name);

            // Root position

            name = "Root Position";
            // Set from either the new or the existing entry, so it is non-null at the final
            // IsSelected step whenever namesOnly is false.
            NamedChordRuleSet rootDefault=null;

            if (!namesOnly)
            {
                index = FindChordRuleSet(name);
                if (index == -1)
                {
                    var rules = new List<ChordRule>();

                    rules.Add(new InversionChordRule(InversionChoice.RootInversionOnly));
                    rules.Add(new SilentStringsChordRule(SilentStringsChoice.AllowSilent));

                    rootDefault = new NamedChordRuleSet(name, rules);
                    rulesList.Add(rootDefault);
                }
                else
                    rootDefault = rulesList[index];

            }

            _defaultChordRulesNames.Add(name);

            // First Inversion

            name = "First Inversion";
            if (!namesOnly)
            {
                index = FindChordRuleSet(name);
                if (index == -1)
                {
                    var rules = new List<ChordRule>();

                    rules.Add(new InversionChordRule(InversionChoice.FirstInversion));
                    rules.Add(new SilentStringsChordRule(SilentStringsChoice.AllowSilent));

                    rulesList.Add(new NamedChordRuleSet(name, rules));
                }
            }

            _defaultChordRulesNames.Add(name);

            if (!namesOnly)
            {
                // OnStartup copies this selected set's Rules into Settings.ChordRuleSet.
                rootDefault.IsSelected = true;
                return rootDefault;
            }

            return null;
        }

        /// <summary>
        /// Unlike InitDefaultChordRules, this creates the GuitarTunings list even when namesOnly is
        /// true. Standard comes from the chord finder's standard tuning, and each other tuning is
        /// built by Tuning.TuningByDelta from Standard with six per-string offsets. Returns
        /// Standard, or null when namesOnly is true; OnStartup ignores the result.
        /// </summary>
        public Tuning InitDefaultGuitarTunings(bool namesOnly)
        {
            if (ChordMate.Properties.Settings.Default.GuitarTunings == null)
                ChordMate.Properties.Settings.Default.GuitarTunings = new List<Tuning>();

            _defaultTuningNames = new HashSet<string>();

            var tunings = ChordMate.Properties.Settings.Default.GuitarTunings;

            int found;
            var name = "Standard";
            // Must be resolved before any TuningByDelta call, because every other default tuning
            // is derived from it.
            Tuning standard=null;

            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    standard = new Tuning(name, ChordFinder.GetStandardTuning());
                    tunings.Add(standard);
                }
                else
                {
                    standard = tunings[found];
                }
            }

            _defaultTuningNames.Add(name);

            name = "Half Step Down";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    // Six offsets relative to Standard, one per string; here every string is
                    // shifted by -1, while Drop D below changes only the first offset, by -2.
                    tunings.Add(Tuning.TuningByDelta(name, standard, -1, -1, -1, -1, -1, -1));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Whole Step Down";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, -2, -2, -2, -2, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Open A";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, 0, 0, 2, 2, 2, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "A Minor";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, 0, 0, 2, 2, 1, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Open C";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -4, -2, -2, 0, 1, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Low C";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -4, -2, 0, 0, -2, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "C6";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -4, -2, -2, 0, -2, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Drop C";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -4, -2, -2, -2, -2, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Drop D";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, 0, 0, 0, 0, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Double Drop D";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, 0, 0, 0, 0, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Open D";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, 0, 0, -1, -2, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "DADGAD";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, 0, 0, 0, -2, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Open E";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, 0, 2, 2, 1, 0, 0));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Fourths";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, 0, 0, 0, 0, 1, 1));
                }
            }

            _defaultTuningNames.Add(name);

            name = "Open G";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, -2, 0, 0, 0, -2));
                }
            }

            _defaultTuningNames.Add(name);

            name = "G Minor";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, -2, 0, 0, -1, -2));
                }
            }
            _defaultTuningNames.Add(name);

            name = "G6";
            if (!namesOnly)
            {
                found = FindGuitarTuning(name);
                if (found == -1)
                {
                    tunings.Add(Tuning.TuningByDelta(name, standard, -2, -2, 0, 0, 0, 0));
                }
            }

            _defaultTuningNames.Add(name);

            
            // Returns Standard as stored, including a user-edited entry found by name.
            return standard;
        }

        #endregion

        #region Command Bindings
        
        /// <summary>
        /// Assigned by InitCommands at the end of OnStartup; any code reading these earlier gets
        /// null.
        /// </summary>
        public static RoutedUICommand ExitCommand;
        public static RoutedUICommand HideWindowCommand;
        public static RoutedUICommand ActivateLicenseCommand;
        public static RoutedUICommand DeactivateLicenseCommand;

        /// <summary>
        /// Alt+F4 exits and Escape hides the window; the two license commands get empty gesture
        /// collections and so have no keyboard shortcut.
        /// </summary>
        void InitCommands()
        {
            InputGestureCollection inputs;

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.F4, ModifierKeys.Alt));
            ExitCommand = new RoutedUICommand("Exit", "Exit", typeof(App), inputs);

            inputs = new InputGestureCollection();
            inputs.Add(new KeyGesture(Key.Escape));
            HideWindowCommand = new RoutedUICommand("Hide Window", "HideWindowCommand", typeof(App), inputs);

            inputs = new InputGestureCollection();
            ActivateLicenseCommand = new RoutedUICommand("Activate License", "ActivateLicenseCommand", typeof(App), inputs);

            inputs = new InputGestureCollection();
            DeactivateLicenseCommand = new RoutedUICommand("Deactivate License", "DeactivateLicenseCommand", typeof(App), inputs);
        }

        /// <summary>
        /// Static so windows can attach it in their command bindings; it ends the whole
        /// application, not only the sending window.
        /// </summary>
        public static void ExitCommandImpl(object sender, ExecutedRoutedEventArgs e)
        {
            App.Current.Shutdown();
        }

        public static void ActivateLicenseImpl(object sender, ExecutedRoutedEventArgs e)
        {
            (App.Current as App).ActivateLicense();
        }

        public static void DeactivateLicenseImpl(object sender, ExecutedRoutedEventArgs e)
        {
            (App.Current as App).DeactivateLicense();
        }

        /// <summary>
        /// Casts sender to Window, so the command must be bound on the window itself; any other
        /// sender makes the cast throw.
        /// </summary>
        public static void HideWindow(object sender, ExecutedRoutedEventArgs e)
        {
            ((Window)sender).Hide();
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Registered as a class handler, so every TextBox selects all its text when it gains
        /// focus.
        /// </summary>
        void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// The first click on an unfocused or partly selected TextBox focuses it, selects
        /// everything and marks the event handled, so the box's own mouse handling does not move
        /// the caret and clear the selection. Once the box is focused with all text selected,
        /// clicks pass through and the user can place the caret.
        /// </summary>
        void TextBox_PreviewMouseDownEvent(object sender, RoutedEventArgs e)
        {
            var ctl=(TextBox)sender;

            if (ctl.IsFocused && ctl.SelectedText == ctl.Text)
                return;

            ctl.Focus();
            ctl.SelectAll();
            e.Handled = true;
        }

        /// <summary>
        /// The name in Settings.Tuning must exist in GuitarTunings, because an index of -1 makes
        /// the list indexer throw. It publishes the tuning and its short description as application
        /// resources.
        /// </summary>
        public void SetCurrentTuning()
        {
            var name=ChordMate.Properties.Settings.Default.Tuning;
            var index=FindGuitarTuning(name);
             Resources["Tuning"] = ChordMate.Properties.Settings.Default.GuitarTunings[index];
             Resources["TuningShortDescription"] = ChordMate.Properties.Settings.Default.GuitarTunings[index].ShortDescription;
        }

        /// <summary>
        /// Sets the expiration to 14 days after the current time; OnStartup calls it only on a
        /// first run.
        /// </summary>
        void SetExpirationDate()
        {
            Settings.Default.LicenseExpirationDate = DateTime.Now.AddDays(14);
        }

        /// <summary>
        /// Posts an empty body with the interface Id in the query string and a 3-second timeout.
        /// Only a completed exchange sets AddedUserInfo; failures are ignored, so OnStartup tries
        /// again on the next run. The flag is persisted by the Save in OnExit.
        /// </summary>
        void AddUserInfo()
        {
            string mac_addr=GetNetworkAddress();
            if (mac_addr == null)
                return;
            try
            {
                string s = "http://activation.example/cgi-bin/AddUserInfoPC.php?mac_addr="+mac_addr;
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(s);
                request.Timeout = 3000;
                request.Method = "POST";

                var bytes = new Byte[0];
                var requestStream = request.GetRequestStream();
                requestStream.Write(bytes, 0, 0);
                requestStream.Close();

                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                var responseStream = response.GetResponseStream();
                responseStream.Close();
                response.Close();

                Settings.Default.AddedUserInfo = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Decimal, so the comparison with the stored InstalledVersion is exact.
        /// </summary>
        internal decimal CurrentVersion
        {
            get
            {
                return 1.03m;
            }
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // Revalidates a stored license on every start, restoring UserName and UserEmail only
            // if the signature still verifies.
            if (Settings.Default.LicenseDict != null)
            {
                ValidateLicense(Settings.Default.LicenseDict);
            }

            // A fresh install or an upgrade has a lower stored version, so it records the new
            // version and marks a first run; nothing here clears IsFirstRun.
            if (Settings.Default.InstalledVersion < CurrentVersion)
            {
                Settings.Default.InstalledVersion = CurrentVersion;
                Settings.Default.IsFirstRun = true;
            }

            if (Settings.Default.IsFirstRun)
            {
                SetExpirationDate();
                Settings.Default.LastRun = DateTime.Now;
            }

            if (Settings.Default.AddedUserInfo == false)
            {
                AddUserInfo();
            }

            // Class handlers apply to every TextBox in the application, including ones created
            // later.
            EventManager.RegisterClassHandler(typeof(TextBox),
                TextBox.GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));
            
            EventManager.RegisterClassHandler(typeof(TextBox),
                TextBox.PreviewMouseDownEvent, new RoutedEventHandler(TextBox_PreviewMouseDownEvent));

            base.OnStartup(e);

            // True when a saved list already exists, so built-in defaults are only seeded when
            // settings hold no list.
            var namesOnly=Settings.Default.SavedRules != null;
            NamedChordRuleSet defaultRules = InitDefaultChordRules(namesOnly);
            namesOnly = Settings.Default.GuitarTunings != null;
            InitDefaultGuitarTunings(namesOnly);

            // The "as" cast yields null if the resource is missing or of another type.
            _chordFinder = Resources["ChordFinder"] as BrideMex.ChordFinder;
            // On a first run the default rule set, shown selected, is handed on as the saved rules
            // that MainWindow's saved search gives the finder.
            if (defaultRules != null) Settings.Default.ChordRuleSet = defaultRules.Rules;
            
            Sound.Open();
            Sound.SetInstrument(Settings.Default.Instrument);
            // Must follow InitDefaultGuitarTunings, because it looks up the saved tuning name in
            // that list.
            SetCurrentTuning();

            // Configures the finder with the current tuning's pitches, fret count, capo fret and
            // the maximum fret span of a chord.
            _chordFinder.SetGuitar((Resources["Tuning"] as Tuning).Pitches, Settings.Default.NumberOfFrets, 
                Settings.Default.CapoFret,Settings.Default.ChordMaxNumberOfFrets);
            
            var chordDiagram = Resources["ChordDiagram"] as GuitarChordDiagram;
            chordDiagram.LeftHanded = Settings.Default.LeftHandedGuitar;
            // The diagram's minimum fret count uses the same ChordMaxNumberOfFrets value given to
            // the finder.
            chordDiagram.MinNumberOfFrets = Settings.Default.ChordMaxNumberOfFrets;

            // Commands are created last, after the resources and settings they act on are ready.
            InitCommands();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Persists the finder's current chord spec and rules so the next run can restore them.
            Settings.Default.ChordSpec = _chordFinder.ChordSpec;

            // Presized to Rules.Count and filled one rule at a time through GetRule.
            Settings.Default.ChordRuleSet = new List<ChordRule>(_chordFinder.Rules.Count);
            for (int i = 0; i < _chordFinder.Rules.Count; i++)
                Settings.Default.ChordRuleSet.Add(_chordFinder.GetRule(i));


            // Saving happens before sound is closed and the finder is terminated.
            Settings.Default.Save();
            Sound.Close();
            _chordFinder.Terminate();
            
            base.OnExit(e);
        }

        #endregion

        #region Utility

        /// <summary>
        /// Null until OnStartup has run.
        /// </summary>
        public BrideMex.ChordFinder SharedChordFinder { get { return _chordFinder; } }

        /// <summary>
        /// Replaces '!' with the flat sign and '#' with the sharp sign, and also 'b' when replace_b
        /// is true; for example "C#m" becomes "C♯m", and "Bb7" with replace_b true becomes "B♭7".
        /// Upper-case 'B' is never touched.
        /// </summary>
        public static void ReplaceSharpsAndFlats(TextBox textBox, bool replace_b)
        {
            char[] search;

                if (!replace_b)
                    search = new char[] { '!', '#' };
                else search = new char[] { '!', 'b', '#' };

                // Returns early when no candidate character exists, so Text is not reassigned.
                if (textBox.Text.LastIndexOfAny(search) == -1) return;

                var s = new StringBuilder(textBox.Text.Length);
                for (int i = 0; i < textBox.Text.Length; i++)
                {
                    var c = textBox.Text[i];
                    if(c=='!' || (replace_b && c=='b'))
                        s.Append(flatChar);
                    else if(c=='#')
                        s.Append(sharpChar);
                   else s.Append(c);
                }

                // Each character maps to exactly one character, so the length is unchanged and the
                // saved caret index still points to the same place.
                var savedIndex = textBox.CaretIndex;
                textBox.Text = s.ToString();
                textBox.CaretIndex = savedIndex;
        }

        #endregion
    }
}
