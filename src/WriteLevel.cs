using UnityEngine;
using System.Xml;
using System.Globalization;

public class WriteLevel : MonoBehaviour {

	public string folderName= "LevelDataXml";
	string levelName;
	void Start () {
		levelName = Application.loadedLevelName;
		Invoke("Write",1.5f);
		
	}
	
	/// <summary>
	/// Runs 1.5s after Start so ReadLevel's Start has already filled objectList.
	/// </summary>
	void Write() {
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = System.Text.Encoding.UTF8;
		settings.Indent = true;
		settings.IndentChars = "\t";
		settings.OmitXmlDeclaration = true;
		// The path is relative to the project folder, so this only works inside the editor. Its
		// file name matches the scene name.
		XmlWriter writer = XmlWriter.Create("Assets/"+folderName+"/"+levelName+".xml", settings);
		writer.WriteStartDocument();
		// The root name is fixed whatever the level; LoadLevel reads by child tag names only.
		writer.WriteStartElement("Level01"); // writes <Level01>
		print ("Total number of objects written: "+ReadLevel.insta.objectList.Count);
		foreach(Items i in ReadLevel.insta.objectList){ // write in writer x,y,z //start of object
			writer.WriteStartElement(i.Name);
			// Numbers are written with a dot whatever the culture, as LoadLevel parses them.
			writer.WriteAttributeString("pos.x",i.Position.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("pos.y",i.Position.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("pos.z",i.Position.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.x",i.Rotation.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.y",i.Rotation.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.z",i.Rotation.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.x",i.Scale.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.y",i.Scale.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.z",i.Scale.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}
		writer.WriteEndElement(); // end of </Level01>
		writer.Flush();
		writer.Close();
		print ("Xml Generated");
	}
}
