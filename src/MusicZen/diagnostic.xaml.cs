using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Linq.Expressions;
using System.Net;
using System.Windows.Interop;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;

namespace MusicZen
{
    public partial class diagnostic : Window
    {
        public bool IsOpen;
        public diagnostic()
        {
            InitializeComponent();
        }
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IsOpen = false;
        }      
        private void diag_decrypt_bttn_Click(object sender, RoutedEventArgs e)
        {

            RijndaelManaged Alg = null;
            try
            {

                //Create the algorithm and derive the IV and key.
                Alg = new RijndaelManaged();
                string initPassword = "<encryption-password>";
                byte[] salt = System.Text.Encoding.UTF8.GetBytes("<encryption-salt>");
                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(initPassword, salt);
                Alg.IV = key.GetBytes(Alg.BlockSize / 8);
                Alg.Key = key.GetBytes(Alg.KeySize / 8);

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;

                xmlDoc.Load("license.xml");

                Decrypt(xmlDoc, Alg);
                MessageBox.Show("The element was decrypted: " + xmlDoc.InnerXml, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                xmlDoc.Save("license.xml");


            }
            catch (Exception ex)
            {
                MessageBox.Show("Inside catch decryp: " + ex.Message, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (Alg != null)
                    Alg.Clear();
            }


        }

        public static void Encrypt(XmlDocument Doc, string ElementName, SymmetricAlgorithm Key)
        {

            //Check the arguments.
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

            // Create a new instance of the EncryptedXml class and use it to encrypt
            // the XmlElement with the symmetric key.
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

            ////////////////////////////////////////////////
            // Add the encrypted element data to the 
            // EncryptedData object.
            ////////////////////////////////////////////////

            edElement.CipherData.CipherValue = encryptedElement;

            ////////////////////////////////////////////////
            // Replace the element from the original XmlDocument
            // object with the EncryptedData element.
            ////////////////////////////////////////////////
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

            // If the EncryptedData element was not found, throw an exception.
            if (encryptedElement == null)
            {
                throw new XmlException("The EncryptedData element was not found.");
            }


            // Create an EncryptedData object and populate it.
            EncryptedData edElement = new EncryptedData();
            edElement.LoadXml(encryptedElement);

            // Create a new EncryptedXml object.
            EncryptedXml exml = new EncryptedXml();


            // Decrypt the element using the symmetric key.
            byte[] rgbOutput = exml.DecryptData(edElement, Alg);

            // Replace the encryptedData element with the plaintext XML element.
            exml.ReplaceData(encryptedElement, rgbOutput);

        }

        private void diag_encrypt_bttn_Click(object sender, RoutedEventArgs e)
        {
            RijndaelManaged Alg = null;
            try
            {

                //Create the algorithm and derive the IV and key.
                Alg = new RijndaelManaged();
                //This is the password / salt for your key
                string initPassword = "<encryption-password>";
                byte[] salt = System.Text.Encoding.UTF8.GetBytes("<encryption-salt>");

                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(initPassword, salt);
                Alg.IV = key.GetBytes(Alg.BlockSize / 8);
                Alg.Key = key.GetBytes(Alg.KeySize / 8);

                // Create the document to read in.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;

                xmlDoc.Load("license.xml");

                Encrypt(xmlDoc, "musiczen_license", Alg);
                MessageBox.Show("The element was encrypted: " + xmlDoc.InnerXml, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                xmlDoc.Save("license.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Inside catch encryp: " + ex.Message, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (Alg != null)
                    Alg.Clear();
            }
        }

        private void diag_restart_bttn_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
            Application.Current.Shutdown();
        }

        private void diag_activate_test_bttn_Click(object sender, RoutedEventArgs e)
        {
            string license_key = diag_license_txtbox.Text;
            if (String.IsNullOrEmpty(license_key))
            {
                return;
            }
            if (license_key.Length < 32)
            {
                MessageBox.Show("Make sure the Key is correct.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
          

            // store the API URL 
            string activateApiURL = "http://licensing.example/?edd_action=activate_license&item_name=MusicZen+License&license=" + license_key;

            System.Net.WebClient wc = new System.Net.WebClient();
            string responseText = wc.DownloadString(activateApiURL);




            JObject apiResponse = JObject.Parse(responseText);

            MessageBox.Show("Show me O : " + apiResponse, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Store the value of "license" in "licenceStatus"
            string licenseStatus = apiResponse["license"].ToString();

            MessageBox.Show("License state: " + licenseStatus, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            try
            {
                var itemname = apiResponse["item_name"].ToString();
                var expirationDate = apiResponse["expires"].ToString();
                var custName = apiResponse["customer_name"].ToString();
                var custEmail = apiResponse["customer_email"].ToString();


                MessageBox.Show("item_name: " + itemname, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("license Expiration: " + expirationDate, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("customer name: " + custName, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("customer email: " + custEmail, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (NullReferenceException n)
            {

                MessageBox.Show("A NullReferenceException has occured: " + n, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void diag_check_bttn_Click(object sender, RoutedEventArgs e)
        {

            // store the license key on string
            string license_key = diag_license_txtbox.Text;

            if (string.IsNullOrEmpty(license_key) || license_key.Length<32)
            {
                return;
            }

            // store the API URL 
            string checkApiURL = "http://licensing.example/?edd_action=check_license&item_name=MusicZen+License&license=" + license_key;

            System.Net.WebClient wc = new System.Net.WebClient();
            string responseText = wc.DownloadString(checkApiURL);




            // turn the response into a JObject (Newtonsoft JSON)
            JObject apiResponse = JObject.Parse(responseText);

            MessageBox.Show("Show me O : " + apiResponse, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            // Store the value of "license" in "licenceStatus"
            string licenseStatus = apiResponse["license"].ToString();

            MessageBox.Show("License state: " + licenseStatus, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            try
            {
                var itemname = apiResponse["item_name"].ToString();
                var expirationDate = apiResponse["expires"].ToString();
                var custName = apiResponse["customer_name"].ToString();
                var custEmail = apiResponse["customer_email"].ToString();


                MessageBox.Show("item_name: " + itemname, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("license Expiration: " + expirationDate, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("customer name: " + custName, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                MessageBox.Show("customer email: " + custEmail, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (NullReferenceException n)
            {

                MessageBox.Show("A NullReferenceException has occured: " + n, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        private void diag_activate_bttn_Click(object sender, RoutedEventArgs e)
        {
            ////Check if there is internet
            if (CheckForInternetConnection())
            {
                if (!String.IsNullOrEmpty(diag_name_txtbox.Text))
                {
                    //store Name
                    string usercustName = diag_name_txtbox.Text;

                    //Check if a valid email was entered
                    if (IsValidEmail(diag_email_txtbox.Text))
                    {
                        string usercustEmail = diag_email_txtbox.Text;

                        //check if the license file exists and if there is no license key then ask for the user to enter license credentials
                        if (!System.IO.File.Exists(@"license.xml"))
                        {
                            if (!String.IsNullOrEmpty(diag_license_txtbox.Text))
                            {
                                string license_key = diag_license_txtbox.Text;
                                if (license_key.Length >= 32)
                                {
                                    //To be used when requesting to activate the license
                                    string activateApiURL = "http://licensing.example/?edd_action=activate_license&item_name=MusicZen+License&license=" + license_key;

                                    // send a request to the API and store it as a string
                                    string apiResponse = new System.Net.WebClient().DownloadString(activateApiURL);

                                    try
                                    {
                                        // turn the response into a JObject (Newtonsoft JSON)
                                        JObject apiResponseJSON = JObject.Parse(apiResponse);

                                        // Store the value of "license" in "licenceStatus"
                                        string licenseStatus = apiResponseJSON["license"].ToString();

                                        MessageBox.Show("License state: " + licenseStatus, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                        if (licenseStatus == "valid")
                                        {
                                            //we are trying to pull the item name for the license string
                                            var itemname = apiResponseJSON["item_name"].ToString();

                                            //We are trying to pull the expiration date for the license string
                                            var expirationDate = apiResponseJSON["expires"].ToString();

                                            var custNameCheck = apiResponseJSON["customer_name"].ToString();
                                            var custEmailCheck = apiResponseJSON["customer_email"].ToString();

                                            //and here we check the name and the email from the user input on the app
                                            bool samename = String.Equals(usercustName, custNameCheck, StringComparison.OrdinalIgnoreCase);

                                            //if the name coming from user is equal to what is stored then we move on
                                            if (samename)
                                            {
                                                //we do the same email check
                                                bool sameemail = String.Equals(usercustEmail, custEmailCheck, StringComparison.OrdinalIgnoreCase);

                                                //if the email coming from user is equal to what is stored then we move on
                                                if (sameemail)
                                                {

                                                    //we convert the expiration date string to a date 
                                                    DateTime oDate = DateTime.Parse(expirationDate);

                                                    //and here we create the license.xml file, informing states and license key to go on the xml file encrypted
                                                    createXMLfile(custNameCheck, custEmailCheck, diag_license_txtbox.Text, oDate);
                                                    

                                                    if (MessageBox.Show("MusicZen will now re-start in order to complete activation. Click OK to Proceed.", "MusicZen", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                                                    {
                                                        System.Diagnostics.Process.Start(Application.ResourceAssembly.Location);
                                                        Application.Current.Shutdown();
                                                    }
                                                }
                                                else
                                                {
                                                    //if you do not enter the same valid user name and email you will get this, for security reasons
                                                    MessageBox.Show("Make sure your email matches the email you used when you purchased your lisence.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                                                }
                                            }
                                            else
                                            {
                                                //if you do not enter the same valid user name and email you will get this, for security reasons
                                                MessageBox.Show("Make sure your name matches the name you used when you purchased your lisence.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            }
                                        }
                                        else if (licenseStatus == "expired")
                                        {
                                            MessageBox.Show("Your license is expired.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else if (licenseStatus == "disabled")
                                        {
                                            MessageBox.Show("Your license is disabled.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        else
                                        {
                                            MessageBox.Show("License failed to activate or is invalid.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                    catch (NullReferenceException n)
                                    {
                                        MessageBox.Show("A NullReferenceException has occured: " + n, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }

                                }
                                else
                                {
                                    MessageBox.Show("Make sure the Key is correct.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    return;
                                }
                            }
                            else
                            {
                                MessageBox.Show("Please enter the license key.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                return;
                            }

                        }
                        else
                        {
                            MessageBox.Show("Please delete license.xml file before activating license.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Your e-mail is Invalid!", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return;
                    }

                }
                else
                {
                    MessageBox.Show("Please enter your name.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }
            else
            {
                MessageBox.Show("You will need to have access to the internet in order to activate your license.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
        }

        private void createXMLfile(string custName, string custEmail, string licKey, DateTime licExpDate)
        {

            string licSTATE = "valid";
            string licTYPE = "1YEAR";
            DateTime licActDate = DateTime.Now;
            DateTime licChkDate = DateTime.Now;
            string appNm = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name.ToString(); // We are getting the Assembly name here
            string appVs = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); // We are getting the Assembly version here

            if (!System.IO.File.Exists(@"license.xml")) //we check if this does not EXISTS
            { 
                XDocument locx = new XDocument(
                    new XElement("root",
                     new XElement("musiczen_license",
                         new XElement("license_key", licKey),
                         new XElement("license_state", licSTATE),
                         new XElement("license_type", licTYPE),
                         new XElement("license_activation_date", licActDate.ToString()),
                         new XElement("license_expiration_date", licExpDate.ToString()),
                         new XElement("license_check_date", licChkDate.ToString()),
                         new XElement("application_name", appNm),
                         new XElement("application_version", appVs),
                         new XElement("user_name", custName),
                         new XElement("user_email", custEmail),
                         new XElement("internet_access_counter", "0"),
                         new XElement("internet_access_flag", "0"))));
             
                locx.Save(@"license.xml");
                encryptXML();
            }
            else
            { //if it DOES exists we output statement
                MessageBox.Show("Unable to create license file. If the file exists in the application directory please delete it and try activation again.", "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        private void encryptXML()
        {
            RijndaelManaged Alg = null;
            try
            {

                //Create the algorithm and derive the IV and key.
                Alg = new RijndaelManaged();
                //This is the password / salt for your key
                string initPassword = "<encryption-password>";
                byte[] salt = System.Text.Encoding.UTF8.GetBytes("<encryption-salt>");

                Rfc2898DeriveBytes key = new Rfc2898DeriveBytes(initPassword, salt);
                Alg.IV = key.GetBytes(Alg.BlockSize / 8);
                Alg.Key = key.GetBytes(Alg.KeySize / 8);

                // Create the document to read in.
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.PreserveWhitespace = true;

                xmlDoc.Load("license.xml");

                Encrypt(xmlDoc, "musiczen_license", Alg);
                xmlDoc.Save("license.xml");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception at EncryptXML: " + ex.Message, "MusicZen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                if (Alg != null)
                    Alg.Clear();
            }
        }
        public static Boolean CheckForInternetConnection()
        {
            try
            {
                using (WebClient client = new WebClient())
                using (client.OpenRead("http://vendor.example"))
                    return true;
            }
            catch
            {
                return false;
            }
        }
        private Boolean IsValidEmail(String email)
        {
            try
            {
                var m = new System.Net.Mail.MailAddress(email);

                return true;
            }
            catch
            {
                return false;
            }
        }
    }

}
