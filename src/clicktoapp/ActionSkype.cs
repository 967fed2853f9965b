/*
 * Offers a Skype call for a piece of selected text that looks like a phone number, as one
 * ClickAction among others. Preview turns the text into a bare digit string and stores it in
 * _phone. Init checks that Skype is registered and creates or starts the Skype client, keeping it
 * in _oSkype. Start then dials _phone on that client. So the calls must come in that order: Start
 * reads both fields that the earlier two calls set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SKYPE4COMLib;
using Microsoft.Win32;
using System.Web;
using System.Reflection;


namespace clicktoapp
{
	[Serializable]
    [Obfuscation(Exclude = true, StripAfterObfuscation = false)]
    public class ActionSkype : ClickAction
    {
        /// <summary>
        /// Set by each Preview call and read by Start. It stays "" when the last preview found no
        /// number.
        /// </summary>
        string _phone = "";
        /// <summary>
        /// Created in Init; it stays null until Init reaches the client step.
        /// </summary>
        Skype _oSkype = null; 

        public ActionSkype():base()
        {
            this.Name = "Skype";
        }
        
        public override Image GetImage16()
        {
            return Properties.Resource1.skype;
        }
        public override Image GetImage32()
        {
            return Properties.Resource1.ico_skype_32x32;
        }
        public override Image GetImage80()
        {
            return Properties.Resource1.ico_skype_80x80;
        }
        public override Image GetImage64(){
            return Properties.Resource1.ico_skype_64x64;
        }
        public override Image GetImage48()
        {
            return Properties.Resource1.ico_skype_48x48;
        } 

        /// <summary>
        /// Returns "" with an empty tooltip when the text is null or holds no usable number;
        /// otherwise it returns a label such as "Call 030123456".
        /// </summary>
        public override string Preview(ActionContent currentContent, ArrayList history, out string toolTipDescription)
        {
            toolTipDescription = "";
            if (currentContent.Text == null)
                return "";

            _phone = this.GetPhoneNumber(currentContent.Text);
            if (_phone == "")
                return "";

            toolTipDescription = "Call with Skype";
            return "Call "+_phone;
        }
        
        /// <summary>
        /// Swaps every character of chars in text for a space, one character at a time.
        /// </summary>
        static string ReplaceAll(string text, string chars)
        {
            string result = text;
            for (int i = 0; i < chars.Length; i++)
            {
                result = result.Replace(chars[i], ' ');
            }
            return result;
        }

         /// <summary>
         /// Example: "Tel: 030/123456" loses "/" to give "Tel: 030123456". Everything before the
         /// first digit, index 5, is cut, which leaves "030123456" (9 digits), and that is
         /// returned.
         /// </summary>
         private string GetPhoneNumber(string text)
        {
            string toReturn = text.Trim();
            
            // A "+" gets "00" put in front of it, and its first "-0" is dropped, so "+49-0 30"
            // becomes "00+49 30" and then "004930".
            if (toReturn.Contains("+"))
            {
                toReturn = "00" + toReturn;
                int idx = toReturn.IndexOf("-0");
                if (idx != -1)
                    toReturn = toReturn.Remove(idx, 2);
            }
            
            // seek for "-0 " in number
            toReturn = toReturn.Replace("-0 ", "");
            toReturn = toReturn.Replace("+", "");
            toReturn = toReturn.Replace("-", "");
            toReturn = toReturn.Replace("/", "");
            toReturn = toReturn.Replace("(", "");
            toReturn = toReturn.Replace(")", "");

            // no longer text?
            int pos_bis = 0;
            for (int i = 0; i < toReturn.Length; i++)
            {
                if (Char.IsDigit(toReturn, i))
                {
                    pos_bis = i;
                    break;
                }
            }
            // If there is no digit, pos_bis stays 0 and nothing is cut; the letter check below
            // then rejects the text.
            toReturn = toReturn.Substring(pos_bis);
            toReturn = toReturn.Replace(" ", "");

            // check on text
            if (ContainsAny(toReturn.ToLower(), "!§$%&()=?[]{}qwertzui<>opüasdfghjklöyxcvbnm,.-_"))
                return "";

            // Accepts only 6 to 30 characters.
            if (toReturn.Length < 6 || toReturn.Length > 30)
                return "";

            return toReturn;
        }

        private bool ContainsAny(string s, string chars)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                if (s.Contains("" + chars[i]))
                    return true;
            }
            return false;
        }

        public override bool IsInstallable(out string msg)
        {
            msg = "";
            return true;
        }
        
        /// <summary>
        /// Registry errors are logged and reported through msg with a false result.
        /// </summary>
        public override bool Init(ActionContent currentContent, ArrayList history, out string msg)
        {
            try
            {
                
                // A missing HKEY_CLASSES_ROOT "skype" key is taken to mean Skype is not installed.
                RegistryKey key = Registry.ClassesRoot.OpenSubKey("skype");
                try
                {
                    if (key == null)
                    {
                        msg = "Skype could not be called. Seems it is not installed.";
                        return false;
                    }
                }
                finally
                {
                    if (key != null)
                        key.Dispose();
                }


            }
            catch (Exception ex)
            {
                Logger.LogToFile("skype", ex);
                msg = "Skype could not be called: "+ex.Message;
                return false;
            }
            msg = "";
            try {
                _oSkype = new SkypeClass();
                if (!_oSkype.Client.IsRunning)
                {
                    // Returns true straight after asking the client to start, without waiting for
                    // it to come up.
                    _oSkype.Client.Start(true, false);
                }
                return true;
            }
            catch (Exception ex)
            {
                msg = "Please start Skype before you use this action.";
                Logger.LogToFile("skype", ex);
            }
            return false;
        }

       

        public override bool Start(ActionContent currentContent, ArrayList history, out string msg, out string QVtoCopy, out string QVWebsite)
        {
            QVtoCopy = "";
            QVWebsite = "";
            msg = "";

            try{
                // If Init never created _oSkype, this throws, and the catch below reports it as
                // Skype not running.
                _oSkype.PlaceCall(_phone, "", "", "");
            }
            catch (Exception ex)
            {
                msg = "Please start Skype before you use this action.";
                Logger.LogToFile("skype", ex);
                return false;
            }

            return true;
        }
    }
}
