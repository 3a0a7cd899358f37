/*
 * XML round-tripping with XmlSerializer, to and from files and strings.
 */
using System.Xml.Serialization;
using System.IO;
using System.Text;

public static class SerializeHelper
{
  /// <summary>
  /// Serializes by the declared type T; FileMode.Create overwrites an existing file.
  /// </summary>
  public static void Serialize<T>(string path, T content) where T : class
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        FileStream fs = new FileStream(path, FileMode.Create);

        xs.Serialize(fs, content);
        fs.Close();
    }

    public static string Serialize<T>(T content) where T : class
    {
        StringBuilder output = new StringBuilder();

        // Serializes by the runtime type, unlike the file overload, so a derived instance is
        // written under its own root element.
        XmlSerializer xs = new XmlSerializer(content.GetType());

        using (TextWriter tw = new StringWriter(output))
        {
            xs.Serialize(tw, content);
        }

        return output.ToString();
    }

    /// <summary>
    /// FileMode.Open requires the file to exist; the as-cast gives null if the result is not a T.
    /// </summary>
    public static T DeserializeAtPath<T>(string path) where T : class
    {
        XmlSerializer xs = new XmlSerializer(typeof(T));
        using FileStream fs = new FileStream(path, FileMode.Open);

        T result = xs.Deserialize(fs) as T;

        fs.Close();

        return result;
    }

    public static T Deserialize<T>(string xml) where T : class
    {
        T result;

        XmlSerializer xs = new XmlSerializer(typeof(T));

        using (TextReader tr = new StringReader(xml))
        {
            // The as-cast gives null if the deserialized object is not a T.
            result = xs.Deserialize(tr) as T;
        }

        return result;
    }
}
