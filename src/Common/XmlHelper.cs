/*
 * Converts objects to and from XML with XmlSerializer, over strings, byte arrays and files, all
 * through one UTF-8 encoding. Every method builds a serializer for typeof(T) on each call and
 * disposes its stream, writer or reader before returning, so no file handle outlives the call.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace Leap.Timesheet.Common
{
    /// <summary>
    /// XmlSerializer over strings, byte arrays and files. Strings are written as UTF-8 XML, so
    /// their bytes read back as they were sent.
    /// </summary>
    public static class XmlHelper
    {
        /// <summary>
        /// UTF8Encoding(false) writes no byte-order mark, so Serialize's string starts at the XML
        /// declaration and StringToUTF8ByteArray gives only the bytes of the text.
        /// </summary>
        private static readonly Encoding Utf8 = new UTF8Encoding(false);

        public static string Serialize<T>(T obj)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, Utf8))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, obj);
                }
                // The writer is disposed first so its buffered text is flushed into the stream;
                // MemoryStream.ToArray still works after the stream has been closed.
                return Utf8.GetString(stream.ToArray());
            }
        }

        public static void Serialize<T>(T obj, string path)
        {
            using (var writer = new StreamWriter(path, false, Utf8))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
            }
        }

        public static T Deserialize<T>(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static T Deserialize<T>(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        /// <summary>
        /// XmlSerializer reports bad content as InvalidOperationException, which
        /// Application.LaLocalSettings catches; a missing file throws from File.OpenRead instead.
        /// </summary>
        public static T GetXmlConfiguration<T>(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        public static byte[] StringToUTF8ByteArray(string text)
        {
            return Utf8.GetBytes(text);
        }
    }
}
