/*
 * Exports the objects ReadLevel collected into Assets/folderName/scene name.xml, one element per
 * item named by its tag with position, rotation and scale attributes, the format LoadLevel reads
 * back.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class WriteLevel : MonoBehaviour {

	public string folderName= "LevelDataXml";
	string levelName;
	void Start () {
		levelName = Application.loadedLevelName;
		// The delay gives ReadLevel's Start time to fill objectList before it is written.
		Invoke("Write",1.5f);
		
	}
	
	void Write() {
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Encoding = System.Text.Encoding.UTF8;
		settings.Indent = true;
		settings.IndentChars = "\t";
		settings.OmitXmlDeclaration = true;
		// The path is relative to the working directory; XmlWriter.Create throws if the folder
		// does not exist and overwrites an existing file.
		XmlWriter writer = XmlWriter.Create("Assets/"+folderName+"/"+levelName+".xml", settings);
		writer.WriteStartDocument();
		writer.WriteStartElement("Level01"); // writes <Level01>
		print ("Total number of objects written: "+ReadLevel.insta.objectList.Count);
		foreach(Items item in ReadLevel.insta.objectList){ // write in writer x,y,z //start of object
			// Item names become element names, so each must equal a prefab name in LoadLevel's
			// prefabs array to be spawned again.
			writer.WriteStartElement(item.Name);
			// Numbers are written with a dot whatever the culture, as LoadLevel parses them.
			writer.WriteAttributeString("pos.x",item.Position.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("pos.y",item.Position.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("pos.z",item.Position.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.x",item.Rotation.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.y",item.Rotation.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("rot.z",item.Rotation.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.x",item.Scale.x.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.y",item.Scale.y.ToString(CultureInfo.InvariantCulture));
			writer.WriteAttributeString("sca.z",item.Scale.z.ToString(CultureInfo.InvariantCulture));
			writer.WriteEndElement();
		}
		writer.WriteEndElement(); // end of </Level01>
		writer.Flush();
		writer.Close();
		print ("Xml Generated");
	}
}
