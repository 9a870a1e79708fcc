/*
 * Performs the same XML and binary load and save as the generic serializer, but takes the target
 * Type as an argument and returns or accepts plain objects. Each public Load and Save first stores
 * the type in a static field, and the private helpers then read that field to build the
 * XmlSerializer or TypeBinder. The helpers must therefore run only after an entry point has set
 * it. TypeBinder restricts binary loading to the declared type and the types it structurally
 * contains, and the generic serializer uses it too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using System.Xml;

/// <summary>
/// Object XML serializer.
/// </summary>
public static class ObjectXMLSerializerNoTemplates
{
    public enum SerializedFormat
    {
        Binary,
        Document
    }

	/// <summary>
	/// This is shared by every call in the process. It holds the type passed to the latest Load or
	/// Save and is read by the private helpers, which take no type parameter of their own.
	/// </summary>
	private static Type currentType;

    private static object LoadFromDocumentFormat(string path)
    {
        object objectResult = null;

        using (TextReader reader = new StreamReader(path))
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.XmlResolver = null;
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                XmlSerializer serializer = new XmlSerializer(currentType);
                objectResult = serializer.Deserialize(xmlReader);
            }
        }
        return objectResult;
    }

	private static object LoadFromDocumentFormat(Stream stream)
	{
		object objectResult = null;
		
		using (TextReader reader = new StreamReader(stream))
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.XmlResolver = null;
			using (XmlReader xmlReader = XmlReader.Create(reader, settings))
			{
				XmlSerializer serializer = new XmlSerializer(currentType);
				objectResult = serializer.Deserialize(xmlReader);
			}
		}
		return objectResult;
	}

    private static object LoadFromBinaryFormat(string path)
    {
        object objectResult = null;

        using (FileStream fileStream = new FileStream(path, FileMode.Open))
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // The binder is built from currentType, so a binary file can only produce the type
            // passed to Load or the types that type contains.
            binaryFormatter.Binder = new TypeBinder(currentType);
            objectResult = binaryFormatter.Deserialize(fileStream);
        }
        return objectResult;
    }

    private static void SaveToDocumentFormat(Object serializableObject, string path)
    {
        using (TextWriter textWriter = new StreamWriter(path))
        {
            
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(currentType);
            serializer.Serialize(new XmlTextWriterFull(textWriter), serializableObject, namespaces);
        }
    }

    private static void SaveToBinaryFormat(Object serializableObject, string path)
    {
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
    /// <param name="type">Type.</param>
    /// <param name="serializedFormat">Serialized format.</param> 
    public static object Load(string path, Type type, SerializedFormat serializedFormat = SerializedFormat.Document)
    {
		// This must be set before the switch, because both load helpers read currentType instead
		// of receiving the type.
		currentType = type;
        object objectResult = null;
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
	/// Load the specified stream and type.
	/// </summary>
	/// <param name="stream">Stream.</param>
	/// <param name="type">Type.</param>
	public static object Load(Stream stream, Type type)
	{
		currentType = type;
		return LoadFromDocumentFormat(stream);
	}

    /// <summary>
    /// Save the specified serializableObject, path, type and serializedFormat.
    /// </summary>
    /// <param name="serializableObject">Serializable object.</param>
    /// <param name="path">Path.</param>
    /// <param name="type">Type.</param>
    /// <param name="serializedFormat">Serialized format.</param>
    public static void Save(Object serializableObject, string path, Type type, SerializedFormat serializedFormat = SerializedFormat.Document)
    {
		currentType = type;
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
    /// Lets a binary file make only the given type and the types its fields hold.
    /// </summary>
    public class TypeBinder : SerializationBinder
    {
        private readonly Type type;

        public TypeBinder(Type type)
        {
            this.type = type;
        }

        /// <summary>
        /// The formatter calls this for every type named in the stream, including the root. The
        /// assembly-qualified name is resolved, and the call throws if the type cannot be found or
        /// is not held by the declared type.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type found = Type.GetType(typeName + ", " + assemblyName);
            if (found == null || !Holds(type, found, new HashSet<Type>()))
                throw new SerializationException("Type not expected in " + type.Name + " data: " + typeName);
            return found;
        }

        /// <summary>
        /// Does a depth-first search from the declared type. For example, with declared
        /// List&lt;Item&gt; and found Item, the types differ, List&lt;Item&gt; is added to seen, it
        /// has no element type, and its generic argument Item matches, so the result is true. An
        /// Item[] would match through its element type instead.
        /// </summary>
        private static bool Holds(Type declared, Type found, HashSet<Type> seen)
        {
            if (declared == found)
                return true;
            // A type already visited returns false, which ends recursion through self-referencing
            // fields, such as a node type holding a field of its own type.
            if (!seen.Add(declared))
                return false;
            if (declared.HasElementType && Holds(declared.GetElementType(), found, seen))
                return true;
            foreach (Type argument in declared.GetGenericArguments())
                if (Holds(argument, found, seen))
                    return true;
            // Both public and private instance fields count, so any field type reachable from the
            // declared type is allowed, even a private one.
            foreach (FieldInfo field in declared.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (Holds(field.FieldType, found, seen))
                    return true;
            return false;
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
        public override void WriteEndElement()
        {
            base.WriteFullEndElement();
        }
    }
}
