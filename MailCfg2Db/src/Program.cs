/*
 * Reads mail settings from mailconfig.xml in the working directory, turns them into a MailSettings
 * object and hands it to the DbSerializer; without the file nothing is read or written.
 */
using System.IO;
using System.Xml;

namespace MailCfg2Db {
	class Program {
		static void Main(string[] args) {
			SynoTec.PeldevexUtil.LoadPeldevexConfig();

			System.Xml.Serialization.XmlSerializer c_Serializer = new System.Xml.Serialization.XmlSerializer(typeof(SynoTec.MailSettings));
			SynoTec.DbSerializer c_DbSerializer = new SynoTec.DbSerializer(typeof(SynoTec.MailSettings));

			if (File.Exists("mailconfig.xml")) {
				using (FileStream c = new FileStream("mailconfig.xml", FileMode.Open)) {
					XmlReaderSettings c_ReaderSettings = new XmlReaderSettings();
					// With DTDs refused and no resolver set, the reader fetches no external
					// entities, and a file containing a DTD throws.
					c_ReaderSettings.DtdProcessing = DtdProcessing.Prohibit;
					c_ReaderSettings.XmlResolver = null;
					using (XmlReader c_Reader = XmlReader.Create(c, c_ReaderSettings)) {
						// Malformed XML throws here, so Serialize is never reached.
						var obj = c_Serializer.Deserialize(c_Reader) as SynoTec.MailSettings;
						c_DbSerializer.Serialize(obj);
					}
				}
			}
        }
    }
}
