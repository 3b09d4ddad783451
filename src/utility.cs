/*
 * Serializes objects as XML to streamingAssets/xml and deserializes them from text assets under
 * Resources/xml.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class utility : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public class XmlUtil
	{
		/// <summary>
		/// Overwrites any existing file and returns the same object.
		/// </summary>
		public static T Serialize<T>(string filename, T data)
		{
			string path = Application.streamingAssetsPath + "/xml/" + filename + ".xml"; 
			using (TextWriter textWriter = new StreamWriter(path))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				serializer.Serialize(textWriter, data);
				textWriter.Close();
			}
			return data;
		}
		
		public static T Deserialize<T>(string filename)
		{
            // xml is null if no text asset exists at xml/<filename>, and reading xml.text then
            // throws.
            TextAsset xml = (TextAsset)Resources.Load("xml/" + filename,typeof(TextAsset));

			using (StringReader textReader = new StringReader(xml.text))
			{
				System.Xml.XmlTextReader xmlTextReader = new System.Xml.XmlTextReader(textReader);
				// A null resolver stops external references in the document from being fetched.
				xmlTextReader.XmlResolver = null;
				
		    	XmlSerializer serializer = new XmlSerializer(typeof(T));

		    	return (T)serializer.Deserialize(xmlTextReader);
			}
		}
	}
}
