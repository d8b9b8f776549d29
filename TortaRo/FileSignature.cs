using System.Windows.Forms;
using System.Xml.Serialization;

namespace TortaRo
{
    // proxy-структура для хранения данных для загрузки
    public class FileSignature
    {
        public FileSignature()
        {
        }

        public string FileName { get; set; }

        public string Signature { get; set; }
    }

    // proxy-структура для хранения данных для загрузки
    [XmlRoot]
    public class FileSignatures
    {
        public FileSignatures()
        {
        }

        /// <summary>
        /// XmlSerializer needs the public parameterless constructors and public read/write
        /// properties; without them loading fails.
        /// </summary>
        public FileSignature[] Signatures { get; set; }
    }
}
