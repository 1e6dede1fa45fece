using UnityEngine;
using System.Collections.Generic;
using DigitalRuby.SoundManagerNamespace;

/// <summary>
/// Collects every CustomTagClass object in the scene for WriteLevel to save.
/// </summary>
public class ReadLevel : MonoBehaviour {

	public List<Items> objectList;
	Items item;
	public static ReadLevel insta;
	public CustomTagClass[] arrayOfCustTag;
	void Awake () {
		insta=this; // reference to this class for write level as writelevel calls readlevel class
	}
	void Start () {
		FindAllCustomTags();
	}
	void FindAllCustomTags() {
		arrayOfCustTag = FindObjectsOfType<CustomTagClass>();
		foreach(CustomTagClass c in arrayOfCustTag){
			ObjectListDynamic(c.gameObject, c.TagThis.ToString());
			print (c.TagThis);
		}
	}
	/// <summary>
	/// Adds the object's tag name, position, rotation and scale to the list.
	/// </summary>
	void ObjectListDynamic(GameObject o,string name) {
		// item is a struct reused by value, so each Add keeps its own copy.
		item.Name = name;
		item.Position = o.transform.position;
		item.Rotation = o.transform.rotation.eulerAngles;
		item.Scale = o.transform.localScale;
		objectList.Add(item);
	}

}
