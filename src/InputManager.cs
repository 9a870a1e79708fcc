/*
 * A scene component that loads an XML input configuration of events and virtual axes, then
 * evaluates it every frame. Each Load overload deserializes into data and then resolves pins
 * through InputData.Load, which sets loaded and raises OnLoaded; Update does nothing before that.
 * Game code reads values by name or subscribes through the listener methods.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    
    /// <summary>
    /// Maps the inputconfig root: an events list of event elements and an axes list of axis
    /// elements.
    /// </summary>
    [XmlRoot("inputconfig", Namespace = null)]
    [Serializable]
    public class InputData
    {
        [SerializeField]
        private List<InputEvent> events;
		[SerializeField]
		private List<VirtualAxis> axes;
		
        [XmlArray("events")]
        [XmlArrayItem("event")]
        public List<InputEvent> Events
        {
            get { return events; }
            set { events = value; }
        }
        
        [XmlArray("axes")]
        [XmlArrayItem("axis")]
        public List<VirtualAxis> Axes
        {
            get { return axes; }
            set { axes = value; }
        }
        
        public void Load()
        {
            // Events load before axes, and parsing their inputs registers each named device the
            // first time it appears.
            foreach (var ev in events)
                ev.Load();
            
            foreach (var axis in axes)
                axis.Load();
        }
    }
    
	public delegate void CompleteHandler ();
	public event CompleteHandler OnLoaded;
	
	[SerializeField]
	private InputData data;
    [SerializeField]
    private string path;
    [SerializeField]
    private bool loadFromResources;
    [SerializeField]
    private bool autoLoad; // Load in Start() method
	
	private bool loaded = false;
	
	/// <summary>Returns a value indicating whether the xml was loaded.</summary>
	/// <value><c>true</c> if InputData was loaded; otherwise, <c>false</c>.</value>
	public bool Loaded { get { return loaded; } }

    private static InputManager instance;
    
    /// <summary>Returns the global <see cref="InputManager"/> instance.</summary>
    public static InputManager Instance { get { return instance; } }

    private void Awake ()
    {
        // Every Awake overwrites the static reference, so when there are several components, the
        // last one awakened becomes Instance.
        instance = this;
    }
    
    private void Start ()
    {
        // With loadFromResources set, an empty path falls back to xml/input; otherwise path is
        // read from the file system.
        if (autoLoad)
        {
            if (loadFromResources)
            {
                if (!String.IsNullOrEmpty(path))
                {
                    LoadFromResources(path);
                }
                else
                {
                    LoadFromResources();
                }
            }
            else
            {
                Load(path);
            }
        }
    }

    private void Load ()
    {
        data.Load();
        // This line is reached only after deserializing and pin resolution finish, so an exception
        // before it leaves loaded as it was.
        loaded = true;
        if (OnLoaded != null)
            OnLoaded();
    }

    /// <summary>Loads input configuration.</summary>
    public void Load (string path)
    {
		if (path.StartsWith("http://") || path.StartsWith("file://")) {
			Debug.LogError("It must be a local system path: '"+path+"'");
			return;
		}
		
		using (TextReader reader = new StreamReader(path))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(InputData));
			data = (InputData)serializer.Deserialize(reader);
		}
		Load();
    }
    
    public void Load (Stream stream)
    {
		TextReader reader = new StreamReader(stream);
		XmlSerializer serializer = new XmlSerializer(typeof(InputData));
		data = (InputData)serializer.Deserialize(reader);
		Load();
    }
    
    public void Load (XmlDocument doc)
    {
		var reader = new XmlNodeReader(doc.DocumentElement);
		XmlSerializer serializer = new XmlSerializer(typeof(InputData));
		data = (InputData)serializer.Deserialize(reader);
		Load();
    }
    
    
    public void Load(byte[] bytes)
    {
        Load(new MemoryStream(bytes));
    }
    
    /// <summary>Loads the default input config in Resources (resources/xml/input.xml).</summary>
    public void LoadFromResources()
    {
        LoadFromResources("xml/input");
    }
    
    /// <summary>Loads the input config at the given Resources path.</summary>
    public void LoadFromResources(string path)
    {
        // Resources.Load takes a path relative to a Resources folder, without extension. The as
        // cast yields null when the asset is missing or is not a TextAsset.
        var asset = Resources.Load(path) as TextAsset;

        if (asset == null)
        {
            Debug.LogWarning("Asset not found: '" + path + "'");
            return;
        }

        Load(asset.bytes);
    }
    
    /// <summary>Saves input configuration in path as XML.</summary>
    public void Save(string path)
    {
		if (path.StartsWith("http://") || path.StartsWith("file://")) {
			Debug.LogError("It must be a local system path: '"+path+"'");
			return;
		}
		
		using (TextWriter writer = new StreamWriter(path))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(InputData));
			
			serializer.Serialize(writer, data);
		}
		
		Debug.Log("SAVED");
    }

    private void Update()
    {
        // Until a Load finishes, pins are unresolved, so nothing is evaluated.
        if (!loaded) return;
        
        // Devices refresh first so that events and axes read current pin values this frame.
        InputDeviceManager.Update();
        
        foreach (var ev in data.Events)
        {
            ev.Evaluate();
        }
        
        foreach (var axis in data.Axes)
        {
            axis.Update();
        }
    }
    
    public bool CheckEvent(string name)
    {
        var ev = GetEvent(name);
       
        if (ev != null)
            return ev.Value;
       
        return false;
    }

    public InputEvent GetEvent(string name)
    {
		// Name matching is exact and case-sensitive. With duplicate names the first one in the
		// list wins, and null is returned when none matches.
		return data.Events.FirstOrDefault(e => e.Name.Equals(name));
    }

    public VirtualAxis GetAxis(string name)
    {
        return data.Axes.FirstOrDefault(a => a.Name.Equals(name));
    }

    public float GetAxisRaw(string name)
    {
        var axis = GetAxis(name);
        
        // RawValue is the picked source value before any sensitivity or gravity easing. Unknown
        // axes give 0.
        return axis != null ? axis.RawValue : 0;
    }
    
    public void AddEventListener(string name, Action handler)
    {
        var ev = GetEvent(name);
        
        // The handler then runs on every frame the event is true, not once per press.
        if (ev != null)
            ev.OnTrigger += handler;
        else
            Debug.LogWarning("Trying to Bind to an unexisting event \""+name+"\"");
    }
    
    public void RemoveEventListener(string name, Action handler)
    {
        var ev = GetEvent(name);
        
        if (ev != null)
            ev.OnTrigger -= handler;
        else
            Debug.LogWarning("Trying to Unbind to an unexisting event \""+name+"\"");
    }
    
    public void AddAxisListener(string name, Action<float> handler)
    {
        var axis = GetAxis(name);
        
        // The handler receives the smoothed value times Time.deltaTime on each frame the axis has
        // at least one source.
        if (axis != null)
            axis.OnUpdate += handler;
        else
            Debug.LogWarning("Trying to Bind to an unexisting axis \""+name+"\"");
    }
    
    public void RemoveAxisListener(string name, Action<float> handler)
    {
        var axis = GetAxis(name);
        
        if (axis != null)
            axis.OnUpdate -= handler;
        else
            Debug.LogWarning("Trying to Unbind to an unexisting axis \""+name+"\"");
    }
	
}
