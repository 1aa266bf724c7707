/*
 * Deserializes travel items from a text asset and stamps each item's tag with the asset name.
 * Unlike the consumable loader, it parses again on every call, and it logs any error and returns
 * null.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class TravelItems {
    [XmlElement("Travel")]
    public TravelItem[] items;

    public static TravelItems Load(TextAsset textAsset) {

        try {
            StringReader reader = new StringReader(textAsset.text);
            XmlSerializer ser = new XmlSerializer(typeof(TravelItems));

            TravelItems g = (TravelItems)ser.Deserialize(reader);

            foreach (TravelItem item in g.items)
                item.tag = textAsset.name;

            return g;
        } catch (System.Exception ex) {
            Debug.LogError(ex);
            return null;
        }
    }

}
