/*
 * Extension helpers for deep copying by a binary round-trip and for XML conversion through
 * DataContractSerializer. They also include two functions that cut a multi-image Icon into
 * single-image icons by rebuilding .ico bytes. Both icon functions save the icon to a byte array
 * and read the image count at offset 4. For each chosen directory entry they write a new file made
 * of a 6-byte header, one 16-byte entry and that image's data.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace SynoTec.Util
{
    public static class Extension
    {
        /// <summary>
        /// These are the byte sizes of the .ico header, of a directory entry in the file, and of
        /// the resource-group form of an entry.
        /// </summary>
        private const int sICONDIR = 6;
        private const int sICONDIRENTRY = 16;
        private const int sGRPICONDIRENTRY = 14;

        /// <summary>
        /// Deep copy of target using MemoryStream and BinaryFormatter
        /// </summary>
        public static T DeepClone<T>(this T target)
        {
            // The type must be serializable for BinaryFormatter, and the result is a separate
            // object graph built from the serialized bytes.
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, target);
                // Rewinds so that Deserialize reads from the start of what was just written.
                ms.Position = 0;
                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Strict Xml serializer using DataContractSerializer. 
        /// </summary>
        public static string SerializeToXml<T>(this T obj)
        {
            using (var ms = new MemoryStream())
            using (var sr = new StreamReader(ms))
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                serializer.WriteObject(ms, obj);
                // Rewinds before reading, because otherwise ReadToEnd would start at the end and
                // return an empty string.
                ms.Seek(0, SeekOrigin.Begin);
                return sr.ReadToEnd();
            }
        }
        /// <summary>
        /// Deserialize XML data to object using DataContractSerializer
        /// </summary>
        public static T DeserializeFromXml<T>(this string xml)
        {
            // The text is encoded as UTF-8 bytes before the serializer parses it.
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
            {
                var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(T));
                return (T)serializer.ReadObject(ms);
            }
        }

        /// <summary>
        /// アイコンファイルを各サイズのアイコンに分割する
        /// </summary>

        public static Icon[] SplitIcon(Icon icon)
        {
            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }

            byte[] data = null;
            using (var ms = new MemoryStream())
            {
                icon.Save(ms);
                data = ms.ToArray();
            }

            // Image count taken from bytes 4 and 5 of the ICONDIR header.
            var iColumns = BitConverter.ToInt16(data, 4);
            var list = new List<Icon>(iColumns);

            for (int i = 0; i < iColumns; i++)
            {
                using (var ms = new MemoryStream())
                using (var writer = new BinaryWriter(ms))
                {
                    //- write .ico header (ICONDIR)
                    writer.Write(data, 0, 4);
                    // The reserved and type fields are copied from the source, and the count is
                    // set to 1 because each output file holds a single image.
                    writer.Write((short)1);

                    //- write GRPICONDIRENTRY to ICONDIRENTRY
                    writer.Write(data, sICONDIR + sICONDIRENTRY * i, sGRPICONDIRENTRY - 2);
                    // Only the first 12 bytes of the entry are copied. The offset is replaced by
                    // 22, which is 6 header bytes plus 16 entry bytes, where the image data starts
                    // in the new file.
                    writer.Write(22);

                    //- write icon's data
                    int iLength = BitConverter.ToInt32(data, sICONDIR + sICONDIRENTRY * i + 8);
                    // Bytes 8 and 12 of a directory entry hold the image's size and its offset in
                    // the source file.
                    int iOffsetStart = BitConverter.ToInt32(data, sICONDIR + sICONDIRENTRY * i + 12);
                    writer.Write(data, iOffsetStart, iLength);

                    ms.Seek(0, SeekOrigin.Begin);
                    list.Add(new Icon(ms));
                }
            }

            return list.ToArray();
        }

        /// <summary>
        /// 指定したアイコンの、指定した幅を持つ画像イメージを取得する
        /// </summary>
        public static Bitmap GetBitmap(this Icon icon, int width)
        {
            byte[] data = null;
            using (var ms = new MemoryStream())      // Copy binary data (for split icon function)
            {
                icon.Save(ms);
                data = ms.ToArray();
            }

            // Find GRPICONDIRENTRY to take actual bitmap data
            var iColumns = BitConverter.ToInt16(data, 4);
            // Entries are scanned in file order, and the first one whose width byte equals width
            // is returned.
            for (int i = 0; i < iColumns; i++)
            {
                // Width Test
                if (data[sICONDIR + sICONDIRENTRY * i + 0] != width)
                    continue;
                using (var ms = new MemoryStream())
                using (var writer = new BinaryWriter(ms))
                {
                    //- write .ico header (ICONDIR)
                    writer.Write(data, 0, 4);
                    writer.Write((short)1);

                    //- write GRPICONDIRENTRY to ICONDIRENTRY
                    writer.Write(data, sICONDIR + sICONDIRENTRY * i, sGRPICONDIRENTRY - 2);
                    // Same single-image file layout as in SplitIcon.
                    writer.Write(22);

                    //- write icon's data
                    int iLength = BitConverter.ToInt32(data, sICONDIR + sICONDIRENTRY * i + 8);
                    int iOffsetStart = BitConverter.ToInt32(data, sICONDIR + sICONDIRENTRY * i + 12);
                    writer.Write(data, iOffsetStart, iLength);

                    ms.Seek(0, SeekOrigin.Begin);
                    // The Bitmap is copied because a Bitmap built from a stream needs that stream
                    // to stay open, and this stream is disposed on return.
                    using (var bmp = new Bitmap(ms))
                        return new Bitmap(bmp);
                }
            }

            // Returns null when no entry has the requested width.
            return null;
        }
    }
}
