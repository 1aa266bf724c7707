/*
 * Deserializes a question list from a text asset's XML without caching, so each call parses again.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class Questions {

	
	[XmlElement("question")]
	public Question[] questions;

    public static Questions Load(TextAsset textAsset) {

        try {
            StringReader reader = new StringReader(textAsset.text);
            XmlSerializer ser = new XmlSerializer(typeof(Questions));

            Questions g = (Questions)ser.Deserialize(reader);


            return g;
        } catch (System.Exception ex) {
            Debug.LogError(ex);
            // Any parse error is logged and null returned, so callers must check for null.
            return null;
        }
    }

}
