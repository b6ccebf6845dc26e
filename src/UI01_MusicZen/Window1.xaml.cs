/*
 * Runs a splash window that, in the background, finds license.xml, decrypts it in place, decides
 * from its dates, version and counters whether the program may run in advanced mode, writes any
 * changed state back and encrypts it again. The license path is kept in dir and the decision in
 * the shared XML instance info; the file-handling methods read dir, and open_main reads info. A
 * Windows Forms timer opens MainWindow after eight seconds and copies the licensee details across
 * when info.runMode is "advanced". Nothing here waits for the background worker, so that delay is
 * the only ordering between the worker and the timer. Online checks ask a license web endpoint,
 * and offline launches are counted in the file so that advanced mode lasts for only a limited
 * number of them.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Controls;

using System.IO;
using System.Net;
using System.Text;

// xml imports 
using System.Xml;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Newtonsoft.Json.Linq;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using DialogResult = System.Windows.Forms.DialogResult;
using Timer = System.Windows.Forms.Timer;
using MusicZen;

namespace UI01_MusicZen
{
    public partial class Window1 : Window
    {
        /// <summary>
        /// Runs the license work in starter_DoWork off the UI thread. Its failures come back
        /// through starter_RunWorkerCompleted.
        /// </summary>
        private BackgroundWorker starter = new BackgroundWorker();

        public Window1()
        {
            // A second instance closes before InitializeComponent, so no controls are built and
            // neither the worker nor the timer is started.
            if (ApplicationRunningHelper.AlreadyRunning())
            {
                Close();
                return;
            }

            InitializeComponent();

            starter.DoWork += new DoWorkEventHandler(starter_DoWork);
            starter.RunWorkerCompleted += new RunWorkerCompletedEventHandler(starter_RunWorkerCompleted);

            starter.RunWorkerAsync();

            string fullVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string version = fullVersion.Substring(0, 5);
            version_textBlock.Text = version;

            // This is the Windows Forms timer, so Tick runs on the UI thread that owns the splash
            // window. open_main stops it on the first tick, so the eight-second delay fires only
            // once.
            Timer timer = new Timer();
            timer.Enabled = true;
            timer.Interval = 8000;
            timer.Tick += new EventHandler(open_main);
            timer.Start();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string fullVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            string version = fullVersion.Substring(0, 3);

            version_textBlock.Text = "v " + version;
        }
        
        /// <summary>
        /// Holds the full path of license.xml once getLicenseFile has run. The log path is also
        /// derived from it.
        /// </summary>
        private class DirInfo
        {
            public string _xml;

            public string xml
            {
                get { return _xml; }
                set { _xml = value; }
            }
            
        }




        private DirInfo dir = new DirInfo();

        /// <summary>
        /// Picks where the license file lives. When the working directory matches either install
        /// folder, ignoring case, the file is kept under %LOCALAPPDATA%\MusicZen. Any other
        /// directory gets the file beside the program, for example "D:\Tools\MusicZen\license.xml".
        /// </summary>
        private void getLicenseFile()
        {
            string currentPath = System.Environment.CurrentDirectory;
            string local1 = @"C:\Program Files (x86)\MusicZen";
            string local2 = @"C:\Program Files\MusicZen";

            bool s = String.Equals(currentPath, local1, StringComparison.OrdinalIgnoreCase);
            bool t = String.Equals(currentPath, local2, StringComparison.OrdinalIgnoreCase);

            if (s == true || t == true)
            {
                string appData = System.Environment.ExpandEnvironmentVariables(@"%LOCALAPPDATA%");
                dir.xml = Path.Combine(appData, "MusicZen");
                try
                {
                    // Both branches end with the same file path; the only difference is that the
                    // missing folder is created first.
                    if (Directory.Exists(dir.xml))
                    {
                        dir.xml = Path.Combine(dir.xml, "license.xml");
                    }
                    else
                    {
                       
                        System.IO.Directory.CreateDirectory(dir.xml);
                        dir.xml = Path.Combine(dir.xml, "license.xml");
                    }
                }
                catch (Exception ex)
                {
                    // If creating the folder fails, dir.xml is left as the folder path without
                    // "license.xml", so the later File.Exists check fails and no license is
                    // processed.
                    MessageBox.Show("Failed to create license directory: " + ex.ToString(), "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                dir.xml = Path.Combine(currentPath, "license.xml");
            }
        }

        
         /// <summary>
         /// The order matters: decryptXML puts plain XML on disk for the XPath and reader code, and
         /// encryptXML wraps the musiczen_license element again afterwards. When no file exists,
         /// info keeps its defaults, runMode stays null and the main window opens in basic mode.
         /// </summary>
         private void starter_DoWork(object sender, DoWorkEventArgs e)
        {
             getLicenseFile();
        
            if (File.Exists(dir.xml))
            {
            
                decryptXML();
                checkXMLInfo();
                encryptXML();
            }

     
         }

        /// <summary>
        /// An exception thrown inside starter_DoWork is not raised on the worker thread. It arrives
        /// here as e.Error and is logged and shown.
        /// </summary>
        private void starter_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                write_to_error_log("Well this is odd. For some reason the start-up process has been cancelled. I will have to look into that. Will you report this via the contact form on my website? Thanks!");
                System.Windows.MessageBox.Show("Well this is odd. For some reason the start-up process has been cancelled. I will have to look into that. Will you report this via the contact form on my website? Thanks!", "MusicZen");
                return;
            }
            if (e.Error != null)
            {
                write_to_error_log("Opps! there was an error on start-up: " + e.Error.Message + " .I will have to look into that. Will you report this via the contact form on my website? Thanks!");
                System.Windows.MessageBox.Show("Opps! there was an error on start-up: " + e.Error.Message + " .I will have to look into that. Will you report this via the contact form on my website? Thanks!", "MusicZen");
                return;
            }
        }

        
        


        /// <summary>
        /// Builds the main window from whatever info holds when the timer fires. Only runMode
        /// "advanced" switches the key icons and labels and passes the license state, type, name
        /// and email across. Any other value leaves MainWindow in its default state.
        /// </summary>
        private void open_main(object sender, EventArgs e)
         {

            MainWindow main = new MainWindow();
            if (info.runMode == "advanced")
            {
                main.change_button.Visibility = Visibility.Visible;
                main.register_name_label.Text = info.userName;
                main.Key_icon_inactive_bttn.Visibility = Visibility.Hidden;
                main.Key_icon_active_bttn.Visibility = Visibility.Visible;
                main.label_basic_activate.Visibility = Visibility.Hidden;
                main.label_adv_licensedTo.Visibility = Visibility.Visible;
              
                main.licState = info.licenseState;
                main.licType = info.licenseType;
                main.userName = info.userName;
                main.userEmail = info.userEmail;
            }
            main.Show();
            this.Close();

           
            
            
            
            // The sender is the timer, because this handler is subscribed only to it. Stopping it
            // prevents a second MainWindow from opening on the next tick.
            Timer timer = (Timer)sender;
            timer.Stop();
          

        }

        



        
        

    
        /// <summary>
        /// Reads the decrypted file into info, then chooses a check path from the license state and
        /// the version comparison.
        /// </summary>
        private void checkXMLInfo()
        {
 
            getLicenseInfo();

            info.appVersionIsGreater = info.applicationVersion.CompareTo(info.currentApplicationVersion);   

            // A disabled license returns without setting runMode, so the program starts in basic
            // mode and no online check is made.
            if (info.licenseState == "disabled")
            {
                MessageBox.Show("Oops!..for some reason this license file has been disabled. It has either gone rogue or it has been compromised. But no worries, you can run the latest version of MusicZen basic for free. If you want to be awesome you can head over to product-site.example to select a license. For a small contribution you can unlock the advanced features of MusicZen! You will also be helping me fund loans on Kiva.org! How awesome is that!? Thanks for your support and I hope you enjoy using MusicZen.", "MusicZen");
                return;
            }

            // A license version that is equal to or newer than the running build only needs the
            // periodic date check. A newer running build must be confirmed online.
            if (info.appVersionIsGreater > 0)
            {
                monthlyLicenseCheck();

            }
            else if (info.appVersionIsGreater < 0)
            {
                versionLicenseCheck();
            }
            else
            {
                monthlyLicenseCheck();
            }



        }

        private void disabledLicenseCheck()
        {
  
            if (CheckForInternetConnection() == true)
            {
                onlineLicenseCheck();
            }
            else
            {
                MessageBox.Show("Ok.. If you will like to check the status at another time just re-start the application and click ‘Yes’ when prompted.. Or if you will like to contribute for a new license you can head over to product-site.example and select the license type. Thanks!", "MusicZen");
            }


        }

        /// <summary>
        /// When there is no connection, runMode is never set, so the newer build runs in basic mode
        /// until a later launch can reach the server.
        /// </summary>
        private void versionLicenseCheck()
        {

            if (CheckForInternetConnection() == true)
            {
                onlineLicenseCheck();
            }
            else
            {
                MessageBox.Show("Oops!..Your license is for MusicZen version [" + info.applicationVersion + "]. However, you are trying to run a newer version which is great, but I will need to connect to the internet in order to validate your license.  Please run the application from a computer with access to the internet in order to have your license validated. Thanks!", "MusicZen");
            }

        
        }

        /// <summary>
        /// Uses a 30-day window from license_check_date, and Math.Abs makes a check date in the
        /// future count as well. For example, a check 45 days ago online resets both offline
        /// counters and validates again. Offline, the counter moves from 0 to 31 over 31 launches,
        /// each in advanced mode. The flag then moves from 0 to 4 over four more launches, each
        /// with a warning, and from the 36th offline launch the program stays in basic mode.
        /// </summary>
        private void monthlyLicenseCheck()
        {

            double nDays = Math.Abs((DateTime.Now - info.licenseCheckDate).TotalDays);

            bool checkStatus = nDays > 30;

            if (checkStatus == true )
            {

                if (CheckForInternetConnection() == true)
                {
                    int _accessCounter = 0;

                    // The zeroed counters are saved before onlineLicenseCheck, because that method
                    // loads the file again from disk and saves it. Writing afterwards would
                    // overwrite its new state and check date.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(dir.xml);
                    String xpath = "/root/musiczen_license/internet_access_counter";
                    XmlNode j = doc.SelectSingleNode(xpath);
                    j.InnerText = _accessCounter.ToString();

                    int _accessFlag = 0;

                    String _xpath = "/root/musiczen_license/internet_access_flag";
                    XmlNode _flag = doc.SelectSingleNode(_xpath);
                    _flag.InnerText = _accessFlag.ToString();

                    doc.Save(dir.xml);
                    onlineLicenseCheck();
                }
                else
                {
                    if (info.internetAccessCounter > 30)
                    {
                        if (info.internetAccessFlag > 3)
                        {
                            MessageBox.Show("Oops!.. This is embarrassing, but for some reason this license file is either corrupt or not validated. To validate it you can run the program from a computer that is connected to the internet or you can contact me via my webpage for a new license file. Thanks for using MusicZen.", "MusicZen");
                        }

                        else
                        {
                            // Advanced mode is still granted on these warning launches. Only a
                            // flag above 3 withholds it.
                            info.runMode = "advanced";

                            MessageBox.Show("Thank you for using MusicZen. I provide a basic version of the program that can be use without limits. However, when using a license file I do required that it is validated via my webpage every so often. Since you have been running the program offline for a while I was unable to do this validation.  Please run MusicZen from a computer connected to the internet in order to get your license validated. If you have a need to run MusicZen offline all the time then please contact me via my webpage for a new license file. Thanks again for using MusicZen.", "MusicZen");

                            // The compound assignment stores the incremented value in info and
                            // also gives that value to _flag for writing to the file.
                            var _flag = info.internetAccessFlag += 1; 

                            XmlDocument doc = new XmlDocument();
                            doc.Load(dir.xml);

                            String _xpath = "/root/musiczen_license/internet_access_flag";
                            XmlNode flag = doc.SelectSingleNode(_xpath);
                            flag.InnerText = _flag.ToString();

                            doc.Save(dir.xml);

                        }

                    }
                    else
                    {
                        // Counts one more offline launch past the 30-day window. Only the counter
                        // node is changed, so the flag keeps its stored value.
                        var _counter = info.internetAccessCounter += 1; 


                        XmlDocument doc = new XmlDocument();
                        doc.Load(dir.xml);
                        String xpath = "/root/musiczen_license/internet_access_counter";
                        XmlNode j = doc.SelectSingleNode(xpath);
                        j.InnerText = _counter.ToString();

                        doc.Save(dir.xml);

                        info.runMode = "advanced";

                    }


                }




            }
            else
            {
                // means less than 30 days
                info.runMode = "advanced";
            }


        }






        /// <summary>
        /// Shared license state. getLicenseInfo fills it, the check methods set runMode and the
        /// counters on it, and open_main reads it.
        /// </summary>
        private XML info = new XML();

        /// <summary>
        /// Streams the XML and remembers the name of the last opened element. Each text node is
        /// then stored in the info field that matches that name, so where an element sits in the
        /// tree does not matter, only its name. An empty element has no text node and leaves its
        /// field unchanged.
        /// </summary>
        private void getLicenseInfo()
        {

            // Set before reading, so the running version is known even when the file cannot be
            // parsed.
            info.currentApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version;
            string fname = dir.xml;

            XmlTextReader xtr = null;
            try
            {
                xtr = new XmlTextReader(fname);
                xtr.MoveToContent();
                string elementName = "";
                //reading xml 
                if ((xtr.NodeType == XmlNodeType.Element) && (xtr.Name == "root"))
                {
                    while (xtr.Read())
                    {
                        if (xtr.NodeType == (XmlNodeType.Element)) elementName = xtr.Name;
                        else

                            if (xtr.NodeType == XmlNodeType.Text && xtr.HasValue)
                        {

                            switch (elementName)
                            {
                                case "license_key":
                                    info.licenseKey = xtr.Value;
                                    break;
                                case "license_state":
                                    info.licenseState = xtr.Value;
                                    break;
                                case "license_type":
                                    info.licenseType = xtr.Value;
                                    break;
                                case "license_activation_date":
                                    // Parsed with the current culture. This matches the
                                    // DateTime.Now.ToString() format that onlineLicenseCheck
                                    // writes, as long as the culture is the same between runs.
                                    info.licenseActivationDate = DateTime.Parse(xtr.Value);
                                    break;
                                case "license_expiration_date":
                                    info.licenseExpirationDate = DateTime.Parse(xtr.Value);
                                    break;
                                case "license_check_date":
                                    info.licenseCheckDate = DateTime.Parse(xtr.Value);
                                    break;
                                case "application_name":
                                    info.applicationName = xtr.Value;
                                    break;
                                case "application_version":
                                    info.applicationVersion = new Version(xtr.Value); 
                                    break;
                                case "user_name":
                                    info.userName = xtr.Value;
                                    break;
                                case "user_email":
                                    info.userEmail = xtr.Value;
                                    break;
                                case "internet_access_counter":
                                    // A non-numeric value throws here. Fields read before it keep
                                    // their values, and the elements after it are not read.
                                    info.internetAccessCounter = Convert.ToInt32(xtr.Value);
                                    break;
                                case "internet_access_flag":
                                    info.internetAccessFlag = Convert.ToInt32(xtr.Value);
                                    break;



                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A parse failure is shown and logged but not rethrown, so checkXMLInfo continues
                // with whatever fields were filled.
                MessageBox.Show(ex.Message);
                write_to_error_log(ex.Message);

            }
            finally
            {
                if (xtr != null) xtr.Close();
            }

        }


        /// <summary>
        /// Does nothing unless the key has at least 32 characters: no state change, no runMode and
        /// no new check date. Exceptions from the download or the JSON parse are not caught here.
        /// They leave starter_DoWork, so encryptXML after it does not run and the error reaches
        /// starter_RunWorkerCompleted.
        /// </summary>
        private void onlineLicenseCheck()
        {
            string _license = info.licenseKey;

            if (!string.IsNullOrEmpty(_license) && _license.Length >= 32)
            {
                string checkApiRequestUrl = "http://vendor-site.example/?edd_action=check_license&item_name=MusicZen+License&license=" + _license;

                System.Net.WebClient wc = new System.Net.WebClient();
                var apiResponse = wc.DownloadString(checkApiRequestUrl);

                // Only the "license" property of the response is used. Its text decides which case
                // below applies.
                JObject json = JObject.Parse(apiResponse);
                string check_status = json["license"].ToString();

                XmlDocument doc = new XmlDocument();
                doc.Load(dir.xml);

                // An ordinal match with the stored state lets each case skip rewriting
                // license_state when it has not changed.
                bool status = check_status.Equals(info.licenseState, StringComparison.Ordinal);

                switch (check_status)
                {
                    case "valid":
                        // update license state xml with check_status if not matching
                        if (status == false)
                        {
                            String xpath1 = "/root/musiczen_license/license_state";
                            XmlNode node1 = doc.SelectSingleNode(xpath1);
                            node1.InnerText = "valid";
                        }

                        // update license version in xml to current version
                        if (info.appVersionIsGreater < 0)
                        {
                            String _xpath1 = "/root/musiczen_license/application_version";
                            XmlNode _node1 = doc.SelectSingleNode(_xpath1);
                            _node1.InnerText = info.currentApplicationVersion.ToString();
                        }
                        // set advanced mode 
                        info.runMode = "advanced";
                        break;
                    case "expired":
                        if (status == false)
                        {
                            String xpath1 = "/root/musiczen_license/license_state";
                            XmlNode node1 = doc.SelectSingleNode(xpath1);
                            node1.InnerText = "expired";
                        }

                        // An expired license still runs in advanced mode on the version it names
                        // or an older one. A newer running build stays in basic mode and the user
                        // is only offered the two pages.
                        if (info.appVersionIsGreater < 0)
                        {
                            string info_page = "http://vendor-site.example/musiczen";
                            string previous_versions_page = "http://vendor-site.example/musiczen/previous-versions";

                            DialogResult dialogResult = System.Windows.Forms.MessageBox.Show("Oops!..Your license is expired. The latest version of MusicZen you can run with this license is [" + info.applicationVersion + "]. However, for a small contribution you can get a new license to run this version of MusicZen with advanced features. You will enjoy all the new updates in this version while helping me fund the loans on Kiva.org. It's a win win! Would you like to get a new license?", "MusicZen - License Expired.", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                            {
                                System.Diagnostics.Process.Start(info_page);
                            }
                            else
                            {



                                DialogResult dialogResult2 = System.Windows.Forms.MessageBox.Show("Ok, you can still use this license with version " + info.applicationVersion + " - Would you like to download this version?", "MusicZen - License Expired.", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                                if (dialogResult2 == System.Windows.Forms.DialogResult.Yes)
                                {
                                    System.Diagnostics.Process.Start(previous_versions_page);
                                }


                            }

                        }
                        else
                        {
                            info.runMode = "advanced";
                        }
                        break;





                    // Sets no runMode, so a disabled license runs in basic mode. A response value
                    // with no matching case also leaves runMode unchanged, but still gets a new
                    // check date below.
                    case "disabled":


                        if (status == false)
                        {
                            String xpath1 = "/root/musiczen_license/license_state";
                            XmlNode node1 = doc.SelectSingleNode(xpath1);
                            node1.InnerText = "disabled";
                        }
                        MessageBox.Show("Oops!..for some reason this license file has been disabled. It has either gone rogue or it has been compromised. But no worries, you can run the latest version of MusicZen basic for free. If you want to be awesome, you can head over to product-site.example to contribute for a new license. For your generosity you can unlock the advanced features of MusicZen and receive future updates! You will also be helping me fund loans on Kiva.org! How awesome is that!? Thank you for your support and I hope you enjoy using MusicZen.", "MusicZen");

                        break;



                }




                //update check date
                String xpath2 = "/root/musiczen_license/license_check_date";
                // Every response with a long enough key restarts the 30-day window that
                // monthlyLicenseCheck measures.
                XmlNode node2 = doc.SelectSingleNode(xpath2);
                node2.InnerText = DateTime.Now.ToString();
                doc.Save(dir.xml);


            }

        }



    

        /// <summary>
        /// Treats any exception from opening a stream to the vendor site as offline. The stream and
        /// the client are disposed before the method returns true.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                using (client.OpenRead("http://vendor-site.example"))
                    return true;
            }
            catch
            {
                return false;
            }
        }

        
        /// <summary>
        /// Successive GetBytes calls continue one derived byte stream, so the IV takes the first
        /// BlockSize/8 bytes (16 by default) and the key the next KeySize/8 bytes (32 by default).
        /// decryptXML derives in the same order, and swapping the two calls in either method would
        /// leave the file unreadable. Failures are only logged, which leaves the file as it was.
        /// </summary>
        private void encryptXML()
        {
            RijndaelManaged rdel = null;
            try
            {

                rdel = new RijndaelManaged();
                String rdelPassword = "<encryption-password>";
                byte[] rdelSalt = Encoding.UTF8.GetBytes("<encryption-salt>");
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(rdelPassword, rdelSalt);
                rdel.IV = key.GetBytes(rdel.BlockSize / 8);
                rdel.Key = key.GetBytes(rdel.KeySize / 8);


                XmlDocument fileToEncrypt = new XmlDocument();
                // Whitespace is preserved so that the encrypted content matches the element
                // exactly when it is restored.
                fileToEncrypt.PreserveWhitespace = true;
                fileToEncrypt.Load(dir.xml);


                Encrypt(fileToEncrypt, "musiczen_license", rdel);
                fileToEncrypt.Save(dir.xml);

            }
            catch (Exception ex)
            {

                write_to_error_log("Exception at encryptXML method: " + ex.Message);

            }
            finally
            {
                if (rdel != null)
                    rdel.Clear();

            }
        }

        /// <summary>
        /// Mirrors encryptXML with the same password, salt and derivation order. A file that is not
        /// encrypted has no EncryptedData element; the XmlException is logged here and the later
        /// steps still run on the file as it is.
        /// </summary>
        private void decryptXML()
        {
            RijndaelManaged rdel = null;
            try
            {
                rdel = new RijndaelManaged();
                String rdelPassword = "<encryption-password>";
                byte[] rdelSalt = Encoding.UTF8.GetBytes("<encryption-salt>");
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(rdelPassword, rdelSalt);
                rdel.IV = key.GetBytes(rdel.BlockSize / 8);
                rdel.Key = key.GetBytes(rdel.KeySize / 8);

                XmlDocument fileToDecrypt = new XmlDocument();
                fileToDecrypt.PreserveWhitespace = true;
                fileToDecrypt.Load(dir.xml);


                Decrypt(fileToDecrypt, rdel);
                fileToDecrypt.Save(dir.xml);


            }
            catch (Exception ex)
            {

                write_to_error_log("Exception at decryptXML method: " + ex.Message);

            }
            finally
            {
                // Clear releases the key material held by the algorithm object.
                if (rdel != null) rdel.Clear();

            }
        }


        /// <summary>
        /// Encrypts the first element with the given tag, including its own tags, and puts an
        /// EncryptedData element in its place. No key information is written into the document, so
        /// the same key must be supplied to Decrypt.
        /// </summary>
        public static void Encrypt(XmlDocument Doc, string ElementName, SymmetricAlgorithm Key)
        {
            if (Doc == null)
            {
                throw new ArgumentNullException("Doc");
            }

            if (ElementName == null)
            {
                throw new ArgumentNullException("ElementToEncrypt");
            }

            if (Key == null)
            {
                throw new ArgumentNullException("Alg");
            }

            // Indexing an empty node list gives null here, so a missing element reaches the
            // XmlException below.
            XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementName)[0] as XmlElement;

            if (elementToEncrypt == null)
            {
                throw new XmlException("The specified element was not found.");
            }

            EncryptedXml eXml = new EncryptedXml();

            byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, Key, false);

            EncryptedData edElement = new EncryptedData();
            edElement.Type = EncryptedXml.XmlEncElementUrl;

            string encryptionMethod = null;

            if (Key is TripleDES)
            {
                encryptionMethod = EncryptedXml.XmlEncTripleDESUrl;
            }
            else if (Key is DES)
            {
                encryptionMethod = EncryptedXml.XmlEncDESUrl;
            }
            // Only a Rijndael instance passes this test; any other algorithm reaches the throw.
            // The key size picks the AES URI, and a size other than 128, 192 or 256 leaves
            // encryptionMethod null.
            if (Key is Rijndael)
            {
                switch (Key.KeySize)
                {
                    case 128:
                        encryptionMethod = EncryptedXml.XmlEncAES128Url;
                        break;
                    case 192:
                        encryptionMethod = EncryptedXml.XmlEncAES192Url;
                        break;
                    case 256:
                        encryptionMethod = EncryptedXml.XmlEncAES256Url;
                        break;
                }
            }
            else
            {
                throw new CryptographicException("The specified algorithm is not supported for XML Encryption.");
            }

            edElement.EncryptionMethod = new EncryptionMethod(encryptionMethod);

            edElement.CipherData.CipherValue = encryptedElement;

            // With false as the last argument, the whole element is replaced rather than only its
            // content.
            EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);
        }

        /// <summary>
        /// Decrypts the first EncryptedData element with the supplied algorithm and puts the
        /// restored XML back in its place. The caller then saves the document.
        /// </summary>
        public static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Alg == null)
                throw new ArgumentNullException("Alg");

            XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

            if (encryptedElement == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }

            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(encryptedElement);

            EncryptedXml exml = new EncryptedXml();

            byte[] rgbOutput = exml.DecryptData(edElement, Alg);
            exml.ReplaceData(encryptedElement, rgbOutput);

        }




        /// <summary>
        /// Writes log.txt in the folder that holds the license file, grouping the entries by day. A
        /// new file gets a banner first. The first entry written on a later day gets a separator
        /// line, and later entries on the same day are only appended. Only IO and access errors are
        /// caught and shown.
        /// </summary>
        private void write_to_error_log(string fromError)
    {

        string logFile = Path.Combine(Path.GetDirectoryName(dir.xml), "log.txt");
        try
        {
         if (!File.Exists(logFile))
         {
             StreamWriter sw = (File.AppendText(logFile));
             sw.WriteLine("**********************************");
             sw.WriteLine("*  MusicZEN - MP3 File Organizer *");
             sw.WriteLine("**********************************");
             sw.WriteLine(" ");
             sw.WriteLine(" ");
             sw.WriteLine(" ERRORS REPORT ");
             sw.WriteLine("==================================================================");
             sw.WriteLine(" ");
             sw.WriteLine(DateTime.Now + " - " + fromError);
             sw.Close();
         }

         else if (File.Exists(logFile))
         {

             DateTime dt = System.IO.File.GetLastWriteTime(logFile);
             // The last-write time is taken before this write, so the comparison tells whether the
             // previous entry was made before today.
             if (dt < DateTime.Today)
             {
                 StreamWriter sw = (File.AppendText(logFile));
                 sw.WriteLine(" ");
                 sw.WriteLine("---------------  ---------------  ---------------  ---------------");
                 sw.WriteLine(" ");
                 sw.WriteLine(DateTime.Now + " - " + fromError);
                 sw.Close();

             }
             else
             {
                 StreamWriter sw = (File.AppendText(logFile));
                 sw.WriteLine(DateTime.Now + " - " + fromError);
                 sw.Close();
             }



         }



        }
        catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
        {

            System.Windows.MessageBox.Show(e.Message);
        }


    }
    }
}

namespace MusicZen
{
    /// <summary>
    /// Plain holder for the license fields read from the file, plus the run-time results: the
    /// version comparison, the offline counters and runMode. Each property only reads or writes its
    /// public field.
    /// </summary>
    internal class XML
    {

        public string _licenseKey;
        public string _licenseState;
        public string _licenseType;
        public DateTime _licenseActivationDate;
        public DateTime _licenseExpirationDate;
        public DateTime _licenseCheckDate;
        public string _applicationName;

        public Version _applicationVersion;
        public Version _currentApplicationVersion;


        public string _userName;
        public string _userEmail;
        /// <summary>
        /// Counts offline launches after the 30-day window has passed. Once it is above 30,
        /// internetAccessFlag counts the warning launches.
        /// </summary>
        public int _internetAccessCounter;
        public int _internetAccessFlag;
        /// <summary>
        /// The sign of the licensed version compared with the running one: negative when the
        /// running build is newer, zero when they are equal, positive when the license names a
        /// later version.
        /// </summary>
        public int _appVersionIsGreater;
        /// <summary>
        /// Only "advanced" has an effect in open_main. It stays null unless a check grants advanced
        /// mode.
        /// </summary>
        public string _runMode;



        public string licenseKey
        {
            get { return _licenseKey; }
            set { _licenseKey = value; }
        }

        public string licenseState
        {
            get { return _licenseState; }
            set { _licenseState = value; }
        }

        public string licenseType
        {
            get { return _licenseType; }
            set { _licenseType = value; }
        }

        public DateTime licenseActivationDate
        {
            get { return _licenseActivationDate; }
            set { _licenseActivationDate = value; }
        }

        public DateTime licenseExpirationDate
        {
            get { return _licenseExpirationDate; }
            set { _licenseExpirationDate = value; }
        }

        public DateTime licenseCheckDate
        {
            get { return _licenseCheckDate; }
            set { _licenseCheckDate = value; }
        }

        public string applicationName
        {
            get { return _applicationName; }
            set { _applicationName = value; }
        }

        public Version applicationVersion
        {
            get { return _applicationVersion; }
            set { _applicationVersion = value; }
        }

        public Version currentApplicationVersion
        {
            get { return _currentApplicationVersion; }
            set { _currentApplicationVersion = value; }
        }

        


        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        public string userEmail
        {
            get { return _userEmail; }
            set { _userEmail = value; }
        }

        public int internetAccessCounter
        {
            get { return _internetAccessCounter; }
            set { _internetAccessCounter = value; }
        }

        public int internetAccessFlag
        {
            get { return _internetAccessFlag; }
            set { _internetAccessFlag = value; }
        }

        public int appVersionIsGreater
        {
            get { return _appVersionIsGreater; }
            set { _appVersionIsGreater = value; }
        }

        public string runMode
        {
            get { return _runMode; }
            set { _runMode = value; }
        }

    }
}
