/*
 * Loads and saves application settings as name and value string pairs in an XML file, using
 * XmlSerializer with SettingsList as the root. The path comes from AppPaths.GetSettingsFilePath.
 * Load returns the deserialized list, or a list with an empty Settings array if deserialization
 * yields nothing or anything throws. Both methods ignore InvalidOperationException without a
 * message and pass other exceptions to FileHelpers.ToErrorMessage rather than throwing.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace TortaRo.Presentation.Utils
{
    /// <summary>
    /// Класс для хранения отдельного настроечного параметра
    /// </summary>
    public class Setting
    {
        public Setting() { }

        public string Name { get; set; }
        
        public string Value { get; set; }        
    }

    // proxy-структура для загрузки настроек из XML
    [XmlRoot]
    public class SettingsList
    {
        public SettingsList() {}
        
        public Setting [] Settings { get; set; }
        
        public static SettingsList Load()
        {
            var fn = AppPaths.GetSettingsFilePath();
            try
            {
                // The whole file is read as UTF-8 before parsing. A missing or unreadable file
                // throws here and is handled by the catches below.
                var text = File.ReadAllText(fn, System.Text.Encoding.UTF8);

                var xs = new XmlSerializer(typeof(SettingsList));
                using(var sr = new StringReader(text))
                {                
                    var o = xs.Deserialize(sr);

                    SettingsList sets = o as SettingsList;
                    // If the root does not come back as a SettingsList, an empty list is returned
                    // instead of null.
                    if(sets == null)
                    {
                        sets = new SettingsList();
                        sets.Settings = new Setting[0];
                    }
                    return sets;
                }
            }
            catch(InvalidOperationException)
            {
            }
            catch(Exception xcp)
            {
                // File errors land here, and Load then falls through to the empty list below.
                FileHelpers.ToErrorMessage(xcp);
            }

            // Every failed load ends here, so a caller always receives an instance with a
            // zero-length array.
            SettingsList s1 = new SettingsList();
            s1.Settings = new Setting[0];
            return s1;
        }
        
        
        public void Save()
        {
            var fn = AppPaths.GetSettingsFilePath();
            try
            {
                var xs = new XmlSerializer(typeof(SettingsList));
                
                string text;
                // The XML is built fully in memory before writing, so a serialization error throws
                // before the settings file is opened.
                using(var sw = new StringWriter())
                {
                    xs.Serialize(sw, this);
                    sw.Flush();
                    text = sw.ToString();
                }
                File.WriteAllText(fn, text, System.Text.Encoding.UTF8);
            }
            catch(InvalidOperationException)
            {
            }
            catch (Exception xcp)
            {
                FileHelpers.ToErrorMessage(xcp);
            }
        }
    }
}
