/*
 * Loads a table of localized strings from a text file in the lang folder beside the executable,
 * and looks entries up by integer key. The constructor reads the file named after the language. It
 * falls back to en.txt when that file is missing or empty, then parses each line into a key/value
 * pair in a hashtable. Text turns the number into a string key and returns the stored value, or an
 * empty string when there is none.
 */
using System;
using System.Text;
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace GarlaVik
{
    class Language
    {
        Hashtable languageStrings;
        string _curlanguage;

        public Language(string language)
        {
            languageStrings = new Hashtable();
            _curlanguage = language;
            String fileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\lang\\" + language + ".txt";
            String data_text = "";

            if (File.Exists(fileName))
            {
                data_text = new StreamReader(fileName, System.Text.Encoding.Default).ReadToEnd();
            }
            else
            {
                //try loading default language file
                //english file is default
                try
                {
                    fileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\lang\\en.txt";
                    data_text = new StreamReader(fileName, System.Text.Encoding.Default).ReadToEnd();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // If en.txt cannot be read, the table stays empty, so Text returns an empty
                    // string for every key.
                    return;
                }
            }

            if (data_text.Length == 0)
            {
                //if selected language file fails, lets load english
                try
                {
                    fileName = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\lang\\en.txt";
                    data_text = new StreamReader(fileName, System.Text.Encoding.Default).ReadToEnd();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }

            data_text = data_text.Replace("\r", "");
            String[] fData = data_text.Split('\n');

            foreach (String line in fData)
            {
                // Lines starting with a semicolon are treated as comments, and lines of four
                // characters or fewer are skipped.
                if (!line.StartsWith(";") && line.Length>4)
                {
                    // The limit of 2 keeps any later '=' in the value, so "12=a=b" gives key "12"
                    // and value "a=b".
                    string[] strData = line.Split(new char[] { '=' }, 2);
                    if (strData.Length < 2)
                        continue;
                    string key = strData[0].Trim();
                    string value = strData[1].Trim();
                    // Hashtable.Add throws on a duplicate key, so a repeated key in the file makes
                    // the constructor throw.
                    languageStrings.Add(key, value);
                }
            }

        }



        public string Text(int key)
        {
            string str = key.ToString();
            string result_text = "";
            if (languageStrings != null)
            {
                if (languageStrings.ContainsKey(str))
                {
                    result_text = languageStrings[str].ToString();
                }

            }
            return result_text;
        }
    }
}
