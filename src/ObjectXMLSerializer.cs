/*
 * Reads and writes one object of type T to a file, either as indented XML through XmlSerializer or
 * as binary through BinaryFormatter. The public Load and Save pick a private helper from the
 * SerializedFormat value, and the stream overload of Load always reads XML. Binary loading uses
 * the TypeBinder in ObjectXMLSerializerNoTemplates, so that class must stay alongside this one.
 * Each call creates its own serializer and disposes its reader or writer before returning, so no
 * state is kept between calls.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Xml;

/// <summary>
/// Object XML serializer.
/// </summary>
public static class ObjectXMLSerializer<T> where T : class
{
    /// <summary>
    /// Selects the on-disk format; in Load and Save, any value that is neither Binary nor Document
    /// falls through the default case to the XML path.
    /// </summary>
    public enum SerializedFormat
    {
        Binary,
        Document
    }
     
    private static T LoadFromDocumentFormat(string path)
    {
        T objectResult = null;

        using (TextReader reader = new StreamReader(path))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // With no resolver, the reader cannot fetch DTDs or external entities that the XML
            // names, so parsing uses only the file's own text.
            settings.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // The "as" cast yields null rather than throwing when the XML deserializes to
                // something that is not a T.
                objectResult = serializer.Deserialize(xmlReader) as T;
            }
        }
        return objectResult;
    }

    private static T LoadFromDocumentFormat(Stream stream)
    {
        T objectResult = null;

        // Disposing this reader also closes the stream the caller passed in, so the stream cannot
        // be read again after Load returns.
        using (TextReader reader = new StreamReader(stream))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                objectResult = serializer.Deserialize(xmlReader) as T;
            }
        }
        return objectResult;
    }

    private static T LoadFromBinaryFormat(string path)
    {
        T objectResult = null;

        using (FileStream fileStream = new FileStream(path, FileMode.Open))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // The binder rejects any type in the file that is neither T nor reachable from T's
            // element types, generic arguments or fields, and it throws a SerializationException
            // for such a type.
            binaryFormatter.Binder = new ObjectXMLSerializerNoTemplates.TypeBinder(typeof(T));
            objectResult = binaryFormatter.Deserialize(fileStream) as T;
        }
        return objectResult;
    }

    private static void SaveToDocumentFormat(T serializableObject, string path)
    {
        using (TextWriter textWriter = new StreamWriter(path))
        {

            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops XmlSerializer from adding the
            // xsi and xsd namespace declarations to the root element.
            namespaces.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            serializer.Serialize(new XmlTextWriterFull(textWriter), serializableObject, namespaces);
        }
    }

    private static void SaveToBinaryFormat(T serializableObject, string path)
    {
        // FileMode.Create replaces an existing file at this path, so an earlier save is
        // overwritten.
        using (FileStream fileStream = new FileStream(path, FileMode.Create))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            binaryFormatter.Serialize(fileStream, serializableObject);
        }
    }

    /// <summary>
    /// Load the specified path and serializedFormat.
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="serializedFormat">Serialized format.</param> 
    public static T Load(string path, SerializedFormat serializedFormat = SerializedFormat.Binary)
    {
        // Binary is the default here, whereas the non-generic class defaults to Document, so
        // callers that omit the format get different files from the two classes.
        T objectResult = null;
        switch (serializedFormat)
        {
            case SerializedFormat.Binary:
                objectResult = LoadFromBinaryFormat(path);
                break;
            case SerializedFormat.Document:
            default:
                objectResult = LoadFromDocumentFormat(path);
                break;
        }

        return objectResult;
    }

    /// <summary>
    /// Load the specified stream.
    /// </summary>
    /// <param name="stream">Stream.</param>
    public static T Load(Stream stream)
    {
        return LoadFromDocumentFormat(stream);
    }

    /// <summary>
    /// Save the specified serializableObject, path and serializedFormat.
    /// </summary>
    /// <param name="serializableObject">Serializable object.</param>
    /// <param name="path">Path.</param>
    /// <param name="serializedFormat">Serialized format.</param>
    public static void Save(T serializableObject, string path, SerializedFormat serializedFormat = SerializedFormat.Binary)
    {
        switch (serializedFormat)
        {
            case SerializedFormat.Binary:
                SaveToBinaryFormat(serializableObject, path);
                break;
            case SerializedFormat.Document:
            default:
                SaveToDocumentFormat(serializableObject, path);
                break;
        }
    }

    /// <summary>
    /// Xml text writer full.
    /// </summary>
    public class XmlTextWriterFull : XmlTextWriter
    {
        public XmlTextWriterFull(TextWriter sink) : base (sink)
        {
            Formatting = Formatting.Indented;
        }
        /// <summary>
        /// Writing the full end tag turns every empty element into an open and close pair, such as
        /// &lt;a&gt;&lt;/a&gt;, instead of a self-closing &lt;a /&gt;.
        /// </summary>
        public override void WriteEndElement()
        {
            base.WriteFullEndElement();
        }
    }
}
