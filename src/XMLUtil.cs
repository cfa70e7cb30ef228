/*
 * Loads and saves XmlSerializer objects from disk or from Resources text, with optional whole-file
 * encryption through Utils. LoadXMLAs decrypts an encrypted file in place on disk, so the file
 * stays plaintext until a later save with encryptXML. Readers clear XmlResolver so external
 * entities are not resolved.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using System.Xml.Schema;
using System.Text;

public static class XMLUtil
{

    public static T LoadXMLAs<T>(string _path, bool decryptXML) where T : class, new()
    {
        // If this XML is supposed to be encrypted, do first initial decryption step
        if (decryptXML && File.Exists(_path))
        {
            // Overwrites the file with the decrypted text before parsing, so the plaintext stays
            // even if deserializing fails.
            string readString = ReadAllText(_path);
            string decryptedString = Utils.DecryptString(readString);
            WriteAllText(_path, decryptedString);
        }

        // Now, read the file contents (which will either not be encrypted, or is now fully decrypted)
        T returnObject = new T();

        XmlSerializer serializer = new XmlSerializer(typeof(T));

        // OpenOrCreate creates an empty file when it is missing. An empty file returns the default
        // new T().
        using (FileStream stream = new FileStream(_path, FileMode.OpenOrCreate))
        {
            if (stream.Length != 0)
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(stream, settings))
                {
                    // The "as" cast yields null if the result is not a T.
                    returnObject = serializer.Deserialize(reader) as T;
                }
            }

            return returnObject;
        }
    }

    public static T LoadXMLAsFromResources<T>(string _path, bool decryptXML) where T : class, new()
    {
        T returnObject = new T();

        XmlSerializer serializer = new XmlSerializer(typeof(T));

        TextAsset textFile = Resources.Load<TextAsset>(_path);

        // A missing resource returns null, unlike the disk loader, which returns a new T.
        if (textFile == null) {
            return null;
        }

        string str = textFile.text;

        if (decryptXML)
        {
            str = Utils.DecryptString(str);
        }

        using (TextReader tr = new StringReader(str))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(tr, settings))
            {
                returnObject = serializer.Deserialize(reader) as T;
            }
            return returnObject;
        }
    }

    public static void SaveXMLAs<T>(T item, string _path, bool encryptXML)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(T));
        Encoding encoding = Encoding.GetEncoding("UTF-8");

        if (File.Exists(_path))
        {
            // Deleting first, then using CreateNew, leaves no tail from a longer old file.
            File.Delete(_path);
        }

        using (FileStream stream = File.Open(_path, FileMode.CreateNew))
        {
            using (StreamWriter writer = new StreamWriter(stream, encoding))
            {
                serializer.Serialize(writer, item);
            }
        }

        if (encryptXML)
        {
            // Encryption reads back the plaintext just written, so the file holds plaintext until
            // this rewrite.
            string readString = ReadAllText(_path);
            string encryptedString = Utils.EncryptString(readString);
            WriteAllText(_path, encryptedString);
        }
    }

    public static void EncryptXML(string _path)
    {
        string readString = ReadAllText(_path);
        string encryptedString = Utils.EncryptString(readString);
        WriteAllText(_path, encryptedString);
    }

    public static void DecryptXML(string _path)
    {
        string readString = ReadAllText(_path);
        string decryptedString = Utils.DecryptString(readString);
        WriteAllText(_path, decryptedString);
    }

    public static void WriteAllText(string _path, string content)
    {
        // This StreamWriter constructor replaces any existing file.
        using (StreamWriter w = new StreamWriter(_path))
        {
            w.Write(content);
        }
    }

    public static string ReadAllText(string _path)
    {
        string str = string.Empty;
        // A missing file reads as an empty string.
        if (File.Exists(_path))
        {
            using (StreamReader r = new StreamReader(_path))
            {
                str = r.ReadToEnd();
            }
        }

        return str;

    }

}
