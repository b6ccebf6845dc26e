using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Net.Mail;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Reflection;

namespace MusicZen
{
    /// <summary>
    /// Interaction logic for license.xaml
    /// </summary>
	public partial class license : System.Windows.Window
	{
        private class DirInfo // Set directory paths...
        {
            public string _xml;
            public string xml { get { return _xml; } set { _xml = value; } }
        }
        private DirInfo dir = new DirInfo();
        public bool IsOpen = false;  //..Check if license window is already open
        private diagnostic diagForm;

		public license()
		{
			this.InitializeComponent(); //..Initialize license.xaml window
		}

        /// <summary>---Window Closing---
        /// Sets the IsOpen parameter to false so we know that the window is closed.
        /// </summary>
        /// 
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            IsOpen = false;  //..Set license windows open to false
        }
        /// <summary>
        /// This is for the "minimize_button" to minimize the window.
        /// </summary>
        private void minimize_button_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }
        /// <summary>
        /// If the "close_button" is clicked the window will close.
        /// </summary>
        private void close_button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Records mouse drag so you can move the window around the desktop.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// This section will strip all values from the UPDATE_URL xml file and assign them to their respective variables.
        /// </summary>
        private void checkForUpdate_arrow_Click(object sender, RoutedEventArgs e)
        {
            if (CheckForInternetConnection() == true) //..Check for internet connection
            {
                string downloadurl = "";
                string contacturl = "";
                string fileurl = "http://software.example/musiczen";
                Version newVersion = null;
                string updatesurl = "http://software.example/hs/app_updates/updates.xml"; //..This will be where the updates.xml file will be located. This file holds all the new versions, and URLS to the new verison.exe files, so we can notify the user
                XmlTextReader reader = null;

                try
                {
                    // Load the reader with the data file.
                    reader = new XmlTextReader(updatesurl);
                    reader.XmlResolver = null;

                    // Parse the file.
                    reader.MoveToContent();

                    string elementName = "";
                    if ((reader.NodeType == XmlNodeType.Element) && (reader.Name == "apps"))
                    {
                        while (reader.Read())
                        {

                            // If Nodetype is an Element..
                            if (reader.NodeType == XmlNodeType.Element)
                                elementName = reader.Name;

                            //...If nodetype is Text and the Values are true..
                            else
                            {
                                if ((reader.NodeType == XmlNodeType.Text) && (reader.HasValue))
                                {
                                    switch (elementName)
                                    {
                                        case "mzen_version":
                                            newVersion = new Version(reader.Value);  //..Fill in latest version..XML mzen_version id
                                            break;
                                        case "mzen_url":
                                            downloadurl = reader.Value;  //..Fill in download URL..XML mzen_url id
                                            break;
                                        case "mzen_contact":
                                            contacturl = reader.Value;  //..Fill in contact card local URL..XML mzen_contact id
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Handle a file read exception.
                    System.Windows.Forms.MessageBox.Show(ex.Message);
                    return;
                }
                finally
                {
                    if (reader != null)
                        reader.Close();
                }

                Version appVersion = Assembly.GetExecutingAssembly().GetName().Version;  //..Fill in current MusicZen version attributes
                int vchk = appVersion.CompareTo(newVersion);
                if (vchk < 0) //..if Online version is newer
                {
                    // Ask the user if they would like to download the new package now
                    if (System.Windows.Forms.MessageBox.Show("Version " + newVersion.Major + "." + newVersion.Minor + "." + newVersion.Build + " of MusicZen is available, would you like to download it?",
                            "MusicZen - Update available!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.Yes)
                    {
                        //..Go to website for information != file download link...and have exe download
                        System.Diagnostics.Process.Start(fileurl); //..Fill in MusicZen webpage, blog ===fileurl
                        OpenWebLink(downloadurl); //..Download file
                    }
                }
                else
                {
                    // No update online.
                    if (System.Windows.Forms.MessageBox.Show("You have the latest version of MusicZen. Would you like to report a bug or suggest a new feature?",
                            "MusicZen - You have the latest version!", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                        //..Go to contact info
                        OpenWebLink(contacturl);  //..Fill in contact card local URL
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Thanks for using MusicZen.", "MusicZen - Namaste.");
                        return;
                    }
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Make sure you have a connection to the internet and then try again.", "MusicZen - No Internet connection found.",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            return;
        }

        /// <summary>
        /// Check that computer is connected to the Internet before doing anything.
        /// </summary>
        public static bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new WebClient())
                    using (var stream = client.OpenRead("http://software.example"))
                    {
                        return true;
                    }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Opens a web address in the default browser if it is an absolute http or https URL.
        /// </summary>
        private static void OpenWebLink(string link)
        {
            Uri uri;
            if (Uri.TryCreate(link, UriKind.Absolute, out uri) &&
                (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                System.Diagnostics.Process.Start(uri.AbsoluteUri);
            }
        }

        /// <summary>
        /// Validate email address is valid
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var mail = new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Determines where the "license.xml" file is located.
        /// 
        /// If the application is installed in one of the binary file installation locations the file goes under %LOCALAPPDATA%\MusicZen,
        /// otherwise it goes in the application directory.
        /// 
        /// Installation locations are hard coded in this function...Make sure to define them correctly when compiling the application: 
        ///                                                            Binary_Src_1 = "C:\Program Files (x86)\MusicZen"
        ///                                                            Binary_Src_2 = "C:\Program Files\MusicZen"
        /// </summary>
        private void getLicenseFile()
        {
            string srcdir = System.Environment.CurrentDirectory;
            string Binary_Src_1 = @"C:\Program Files (x86)\MusicZen"; /// Where you install MusicZen when using the Binrary File
            string Binary_Src_2 = @"C:\Program Files\MusicZen"; /// Where you install MusicZen when using the Binrary File

            bool IsSameAs_1 = string.Equals(srcdir, Binary_Src_1, StringComparison.OrdinalIgnoreCase); ///This is used to tell us if the above location is the same as the root of MusicZen.exe

            bool IsSameAs_2 = string.Equals(srcdir, Binary_Src_2, StringComparison.OrdinalIgnoreCase); ///This is used to tell us if the above location is the same as the root of MusicZen.exe

            if (IsSameAs_1 || IsSameAs_2)  //..We know then that this user came from the Binary File download and not from the Windows Installer.
            {
                //..Since we are in the location of Program Files, decendents, we can assume they are using the binary file. "setup.exe" will over write "license.xml" file under "\MusicZen\" folder
                string appSettingsPath = Environment.ExpandEnvironmentVariables("%LOCALAPPDATA%");
                dir.xml = Path.Combine(appSettingsPath, "MusicZen");

                try
                {
                    if (Directory.Exists(dir.xml))  //..Path already exists then do nothing
                    {
                        dir.xml = Path.Combine(dir.xml, "license.xml");
                    }
                    else  //..Create directory and set path to "license.xml" file
                    {
                        Directory.CreateDirectory(dir.xml);
                        dir.xml = Path.Combine(dir.xml, "license.xml");
                    }
                }
                catch (Exception e)
                {
                    System.Windows.Forms.MessageBox.Show("Failed to create license directory: " + e.ToString(), "MusicZen - License file error.",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                }
            }
            else
            {
                dir.xml = Path.Combine(srcdir, "license.xml");
            }

            return;
        }

        /// <summary>
        /// This is where the code for activating the Application comes in. It will make sure all the fields are filled in before sending the
        /// information to the server and returning information if the entry is valid or not.
        /// </summary>

        private void activate_bttn_Click(object sender, RoutedEventArgs e)
        {
            if (CheckForInternetConnection() == true) //..Check for internet connection
            {
                if (!String.IsNullOrEmpty(name_txtbox.Text))  //..Check "name" field.
                {
                    string stringcheckname = name_txtbox.Text;

                    if (IsValidEmail(email_txtbox.Text))  //..Check "email" field.
                    {
                        string stringcheckemail = email_txtbox.Text;

                        if (license_type_combobox.SelectedIndex != -1)  //..Check to see if "licence type" field was selected/indexed
                        {
                            /// Get license file path
                            
                            getLicenseFile();

                            string stringlicCheckFile = (dir.xml);

                            if (!File.Exists(stringlicCheckFile))  //..Check to see if "license.xml" file exists before activating license
                            {
                                if (!String.IsNullOrEmpty(licenseKey_txtbox.Text))  //..Check license key "licenseKey_txtbox" field in"license.xaml"
                                {
                                    string stringcheckLicense = licenseKey_txtbox.Text;

                                    if (stringcheckLicense.Length >= 32) //..Validate key has a certain length
                                    {
                                        string url = getActivationURL(stringcheckLicense);

                                        WebClient client = new WebClient();

                                        string downloaded_string = client.DownloadString(url);

                                        try
                                        {
                                            //..Convert to JSON Object
                                            Newtonsoft.Json.Linq.JObject jsonObject = Newtonsoft.Json.Linq.JObject.Parse(downloaded_string);

                                            //..Grab values a variable. "license" contains the keyword:...returns valid/invalid....."error" is the error from the server.

                                            string keyword_license = jsonObject["license"].ToString();

                                            if (keyword_license == "invalid")
                                            {
                                                string error_msg = jsonObject["error"].ToString();

                                                if (error_msg == "item_name_mismatch")
                                                {
                                                    System.Windows.Forms.MessageBox.Show("hmm, License Type do not match. Make sure you select the correct type and try again.",
                                                        "MusicZen - License mismatch.",
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                }
                                                else if (error_msg == "expired")
                                                {
                                                    string fileurl = "http://software.example/musiczen";
                                                    string contacturl = "http://software.example/musiczen/contact";

                                                    if (System.Windows.Forms.MessageBox.Show("Hmm..Your license is expired. You can only activate MusicZen with an active license. Sorry for the inconvenience. However, for a small contribution you can get a new license to run the latest version of MusicZen with advanced features. You will enjoy all the new features in the current version while helping me fund the loans on Kiva.org. It's a win win! Would you like to get a new license?"
                                                        , "MusicZen - License Expired.", System.Windows.Forms.MessageBoxButtons.YesNo,
                                                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                    {
                                                        //..Go to website for information != file download link...and have exe download
                                                        System.Diagnostics.Process.Start(fileurl); //..Fill in MusicZen webpage
                                                    }
                                                    else if (System.Windows.Forms.MessageBox.Show("Ok, I may be able to get a license file for the corresponding version of the program. I will need your license key, full name, and the e-mail you use to purchase the license. You can send this info via my contact form. Would you like to go to my Contact form now? ", "MusicZen - License Expired.", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                    {
                                                        System.Diagnostics.Process.Start(contacturl);
                                                    }
                                                    else
                                                    {
                                                        System.Windows.Forms.MessageBox.Show("Thank you for your support and interest in MusicZen.", "MusicZen - Goodbye.",
                                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                    }
                                                }
                                                else if (error_msg == "disabled")
                                                {
                                                    string fileurl = "http://software.example/musiczen";

                                                    if (System.Windows.Forms.MessageBox.Show("Oops!..for some reason this license has been disabled. It has either gone rogue or it has been compromised. But no worries, you can run the latest version of MusicZen basic for free. If you want to be awesome, you can head over to product.example to get a new license. For a small contribution you can unlock the advanced features of MusicZen and receive future updates! You will also be helping me fund loans on Kiva.org! How awesome is that!? Will you like to go to product.example now?", "MusicZen - License Disabled.", System.Windows.Forms.MessageBoxButtons.YesNo,
                                                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                    {
                                                        System.Diagnostics.Process.Start(fileurl); //..Fill in MusicZen webpage
                                                    }
                                                    else
                                                    {
                                                        System.Windows.Forms.MessageBox.Show("Thank you for your interest in MusicZen. I appreciate your support. I hope you enjoy your day or evening. GoodBye!", "MusicZen - Goodbye.", System.Windows.Forms.MessageBoxButtons.OK,
                                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                    }
                                                }
                                                else if (error_msg == "revoked")
                                                {
                                                    //..Open Website
                                                    string fileurl = "http://software.example/musiczen";

                                                    if (System.Windows.Forms.MessageBox.Show("Oops!..for some reason this license has been revoked. It has either gone rogue or it has been compromised. But no worries, you can run the basic version of MusicZen for free. If you want to be awesome, you can head over to product.example to get a new license. For a small contribution you can unlock the advanced features of MusicZen and receive future updates! You will also be helping me fund loans on Kiva.org! How awesome is that!? Will you like to go to product.example now?", "MusicZen - License Revoked.", System.Windows.Forms.MessageBoxButtons.YesNo,
                                                        System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                                                    {
                                                        System.Diagnostics.Process.Start(fileurl); //..Fill in MusicZen webpage
                                                    }
                                                    else
                                                    {
                                                        System.Windows.Forms.MessageBox.Show("Thank you for your interest in MusicZen. I appreciate your support. GoodBye!", "MusicZen - Goodbye.", System.Windows.Forms.MessageBoxButtons.OK,
                                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                    }
                                                }
                                                else if (error_msg == "missing")
                                                {
                                                    System.Windows.Forms.MessageBox.Show("There is a problem with your entry. Make sure the license key you are entering is correct and that there are no spaces, before, in-between, or after the key, and try activating again.", "MusicZen - Missing error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                }
                                                else
                                                {
                                                    System.Windows.Forms.MessageBox.Show("An error occured while activating your license. Please report this error to us via our contact form. Error Message: " + error_msg + " | Thank You!",
                                                        "MusicZen - Invalid.",
                                                        System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                }
                                            }
                                            else if (keyword_license == "valid")
                                            {
                                                string licKey = jsonObject["item_name"].ToString();

                                                string licExpDate = jsonObject["expires"].ToString();

                                                string custName = jsonObject["customer_name"].ToString();

                                                string custEmail = jsonObject["customer_email"].ToString();

                                                bool compValidName = string.Equals(stringcheckname, custName, StringComparison.OrdinalIgnoreCase);  //..Compare "name" and return "true", if equals

                                                if (compValidName)  //..If custName returns "true" compare email
                                                {
                                                    bool compValidEmail = string.Equals(stringcheckemail, custEmail, StringComparison.OrdinalIgnoreCase);  //..Compare "email" and return "true", if equals

                                                    if (compValidEmail)
                                                    {
                                                        //..Set combobox selection to grab license type...get objects...for XML file
                                                        string licType = license_type_combobox.Text;

                                                        DateTime thisTime = DateTime.Parse(licExpDate);

                                                        createXMLfile(custName, custEmail, stringcheckLicense, licType, thisTime);

                                                        if (System.Windows.Forms.MessageBox.Show("MusicZen will need to restart in order to complete activation. If the application does not start automatically please start it manually by clicking on the MusicZen icon. Thank you for supporting MusicZen. Click OK to Proceed.", "MusicZen - Activation Successful.", System.Windows.Forms.MessageBoxButtons.OKCancel,
                                                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                                        {
                                                            // App.Relaunch code
                                                            System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
                                                            Application.Current.Shutdown();
                                                        }
                                                    }
                                                    else
                                                    {
                                                        System.Windows.Forms.MessageBox.Show("Make sure your email matches the email you used when you purchased your lisence.", "MusicZen - Email mismatch.",
                                                            System.Windows.Forms.MessageBoxButtons.OK,
                                                            System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                    }
                                                }
                                                else  //..If name was not equal prompt user
                                                {
                                                    System.Windows.Forms.MessageBox.Show("Make sure your name matches the name you used when you purchased your lisence.", "MusicZen - Name mismatch.", System.Windows.Forms.MessageBoxButtons.OK,
                                                        System.Windows.Forms.MessageBoxIcon.Asterisk);
                                                }
                                            }
                                            else if (keyword_license == "expired")
                                            {
                                                System.Windows.Forms.MessageBox.Show("Your license is expired.",
                                                    "MusicZen - Expired.",
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            }
                                            else if (keyword_license == "disabled")
                                            {
                                                System.Windows.Forms.MessageBox.Show("Your license is disabled.",
                                                    "MusicZen - Disabled.",
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            }
                                            else
                                            {
                                                System.Windows.Forms.MessageBox.Show("License failed to activate or is invalid.",
                                                    "MusicZen - Invalid.",
                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                    System.Windows.Forms.MessageBoxIcon.Asterisk);
                                            }

                                        }
                                        catch (NullReferenceException excep)
                                        {
                                            System.Windows.Forms.MessageBox.Show("A NullReferenceException has occured: " + excep, "MusicZen - error.",
                                                System.Windows.Forms.MessageBoxButtons.OK,
                                                System.Windows.Forms.MessageBoxIcon.Asterisk);
                                        }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show("Make sure the Key is correct.", "MusicZen - Key error.",
                                            System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                        return;
                                    }
                                }
                                else
                                {
                                    System.Windows.Forms.MessageBox.Show("Please enter the license key.", "MusicZen - Key error.", System.Windows.Forms.MessageBoxButtons.OK,
                                        System.Windows.Forms.MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            else
                            {
                                System.Windows.Forms.MessageBox.Show("Please delete license.xml file before activating license.", "MusicZen - License file error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                                return;
                            }
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("Please select the license type. That is the last thing I will ask I promise :)",
                                "MusicZen - Select license type.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Opps, your e-mail is missing or is invalid. How would I contact you?",
                            "MusicZen - Email error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Hello, what is your name? You forgot to enter it in the name field. Dont be shy now :)",
                        "MusicZen - Name error.", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("You will need to have access to the internet in order to activate your license.", "MusicZen - Access to internet error.",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// This will switch the Validation URL to match the license type selected from combobox.
        /// </summary>
        /// 
        private string getActivationURL(String key)
        {
            int combo_index = license_type_combobox.SelectedIndex;
            string item_name;
            string url;

            switch (combo_index)
            {
                case 0:
                    item_name = "MusicZen+Current+Version"; //..MusicZen+Current+Version --> Only get updates for current major version, xx.yy, new versions xx.yy+1, xx.yy+2,...
                    url = "http://software.example/?edd_action=activate_license&item_name=" + item_name + "&license=" + key;
                    return url;
                case 1:
                    item_name = "MusicZen+License"; //..MusicZen+License --> Gets one year of updates, xx.yy, xx.yy, xx.yy+1,...
                    url = "http://software.example/?edd_action=activate_license&item_name=" + item_name + "&license=" + key;
                    return url;
                case 2:
                    item_name = "MusicZen+Lifetime"; //..MusicZen+Lifetime --> "Lifetime" includes Current version and Updates Forever
                    url = "http://software.example/?edd_action=activate_license&item_name=" + item_name + "&license=" + key;
                    return url;
                default:
                    item_name = "MusicZen+License";
                    url = "http://software.example/?edd_action=activate_license&item_name=" + item_name + "&license=" + key;
                    return url;

            }
        }

        /// <summary>
        /// using XDocument to create file. Create license xml file after activation...and use this from here on out...license.xml file will be used to verify license. No need to messager user,
        /// just show messages when there is no connection available
        /// </summary>
        /// 
        private void createXMLfile(String custName, String custEmail, String licKey, String licType, DateTime licExpDate)
        {
            // This is where I create license xml file after activation...and use this from here on out...license.xml file will be used to verify
            // license. No need to messager user, just show messages when there is no connection available
            string licState = "valid";
            DateTime licActDate = System.DateTime.Now;
            DateTime licCheckDate = System.DateTime.Now;
            string appName = Assembly.GetExecutingAssembly().GetName().Name.ToString();
            string appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            //..Set default value for internet access at 0
            //..Set default coutner at 0
            //..Set default for check connection flag at 0

            // Create license.xml file if it does not exist
            if (!File.Exists(dir.xml))
            {
                new XDocument(
                    new XElement("root",
                        new XElement("musiczen_license",
                        new XElement("license_key", licKey), //..licensingKey
                        new XElement("license_state", licState), //..state: valid, expired, disabled
                        new XElement("license_type", licType), //..Variable
                        new XElement("license_activation_date", licActDate.ToString()), //..current date...should only see on first activation.
                        new XElement("license_expiration_date", licExpDate.ToString()), //..Variable Expriration: Current Version, License, Lifetime
                        new XElement("license_check_date", licCheckDate.ToString()),  //..Variable set to the local date whenever the program is executed.
                        new XElement("application_name", appName), //..For later version
                        new XElement("application_version", appVersion), //..what version does this license activate
                        new XElement("user_name", custName),  //..the name holder of the license key.
                        new XElement("user_email", custEmail),  //..the email holder of the license key.
                        new XElement("internet_access_counter", "0"), //..set to "0".
                        new XElement("internet_access_flag", "0")//..set to "0"
                        )
                    )
                 ).Save(dir.xml);
                encryptXML();
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Unable to create license file. If the file exists in the application directory please delete it and try activation again.",
                    "MusicZen - License file error.", System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
        
        /// <summary>
        /// Method to encrypt license file.
        /// </summary>
        private void encryptXML()
        {
            RijndaelManaged tDESalg = null;
            try
            {
                tDESalg = new RijndaelManaged();

                string passwd = @"<encryption-password>";
                byte[] salt = Encoding.UTF8.GetBytes(@"<encryption-salt>");

                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(passwd, salt);

                tDESalg.IV = key.GetBytes(tDESalg.BlockSize / 8);
                tDESalg.Key = key.GetBytes(tDESalg.KeySize / 8);

                // Create a new XML document.
                XmlDocument xmlDoc = new XmlDocument();
                // Load doc an XML file directly.
                xmlDoc.PreserveWhitespace = true;
                xmlDoc.Load(dir.xml);
                
                // Encrypt the "musiczen_license" element.
                Encrypt(xmlDoc, "musiczen_license", tDESalg);

                // Save the document.
                xmlDoc.Save(dir.xml);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show("Exception at EncryptXML: " + e.Message, "MusicZen - Encryption error.", 
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (tDESalg != null)
                {
                    tDESalg.Clear();
                }
            }
        }


        /// <summary>
        /// If "diagWrench_bttn" is clicked execute the window coming up. 
        /// Also using "diagForm.IsOpen" so we know there is a instance of this window open.
        /// </summary>
        /// 
        private void diagWrench_bttn_Click(object sender, RoutedEventArgs e) 
        {
            // Open diagnostic window
            if (diagForm == null || !diagForm.IsOpen) // Make sure only one instance of diagnostic window opens at a time.
            {
                diagForm = new diagnostic(); // This becomes an instance of "diagnostic"
                diagForm.Show();
                diagForm.IsOpen = true;
            }
            else
            {
                diagForm.Activate();
                diagForm.WindowState = WindowState.Normal;
            }
                return;
        }

        public static void Encrypt(XmlDocument Doc, string ElementName, SymmetricAlgorithm Key)
        {
            // Check the arguments.
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (ElementName == null)
                throw new ArgumentNullException("ElementToEncrypt");
            if (Key == null)
                throw new ArgumentNullException("Alg");

            ////////////////////////////////////////////////
            // Find the specified element in the XmlDocument
            // object and create a new XmlElemnt object.
            ////////////////////////////////////////////////  

            XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementName)[0] as XmlElement;

            // Throw an XmlException if the element was not found.
            if (elementToEncrypt == null)
            {
                throw new XmlException("The specified element was not found");
            }

            //////////////////////////////////////////////////
            // Create a new instance of the EncryptedXml class
            // and use it to encrypt the XmlElement with the
            // given symmetric key.
            //////////////////////////////////////////////////

            EncryptedXml eXml = new EncryptedXml();

            byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, Key, false);

            ////////////////////////////////////////////////
            // Construct an EncryptedData object and populate
            // it with the desired encryption information.
            ////////////////////////////////////////////////

            EncryptedData edElement = new EncryptedData();
            edElement.Type = EncryptedXml.XmlEncElementUrl;

            // Create an EncryptionMethod element so that the
            // receiver knows which algorithm to use for decryption.
            // Determine what kind of algorithm is being used and
            // supply the appropriate URL to the EncryptionMethod element.

            string encryptionMethod = null;

            if (Key is TripleDES)
            {
                encryptionMethod = EncryptedXml.XmlEncTripleDESUrl;
            }

            else if (Key is DES)
            {
                encryptionMethod = EncryptedXml.XmlEncDESUrl;
            }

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
                // Throw an exception if the transform is not in the previous categories
                throw new CryptographicException("The specified algorithm is not supported for XML Encryption.");
            }


            edElement.EncryptionMethod = new EncryptionMethod(encryptionMethod);

            // Add the encrypted element data to the
            // EncryptedData object.
            edElement.CipherData.CipherValue = encryptedElement;

            ////////////////////////////////////////////////////
            // Replace the element from the original XmlDocument
            // object with the EncryptedData element.
            ////////////////////////////////////////////////////
            EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);
        }

        public static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
        {
            // Check the arguments.
            if (Doc == null)
                throw new ArgumentNullException("Doc");
            if (Alg == null)
                throw new ArgumentNullException("Alg");

            // Find the EncryptedData element in the XmlDocument.
            XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

            // Throw an XmlException if the element was not found.
            if (encryptedElement == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }

            // Load the EncryptedData element.
            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(encryptedElement);

            // Decrypt the element with the given symmetric key.
            EncryptedXml exml = new EncryptedXml();
            byte[] rgbOutput = exml.DecryptData(edElement, Alg);

            // Replace the EncryptedData element with the plaintext XML element.
            exml.ReplaceData(encryptedElement, rgbOutput);
        }

        /// <summary>
        /// If "getLicense_bttn" is clicked open the website where a license can be purchased.
        /// </summary>
        private void getLicense_bttn_Click(object sender, RoutedEventArgs e)
        {
            if (CheckForInternetConnection() == true) //..Check for internet connection
            {
                System.Diagnostics.Process.Start("http://product.example");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Make sure you have a connection to the internet and then try again.", "MusicZen - No Internet connection found.",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
        }

    }

}
