/*
 * Deserializes consumable items from a text asset's XML, stamps them with the asset name and
 * caches the result per name.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Xml.Serialization;

public class ConsumableItems {
    [XmlElement("Consumable")]
    public ConsumableItem[] items;

    static Hashtable Cache = new Hashtable();

    public static ConsumableItems Load(TextAsset textAsset) {
        
        // Only successful loads are stored, so a failed parse logs, returns null and is tried
        // again on the next call.
        if (Cache.Contains(textAsset.name))
            return (ConsumableItems)Cache[textAsset.name];

            try {
                StringReader reader = new StringReader(textAsset.text);
                XmlSerializer ser = new XmlSerializer(typeof(ConsumableItems));

                ConsumableItems g = (ConsumableItems)ser.Deserialize(reader);

                // Each item's tag becomes the asset name, marking which file it came from.
                foreach (ConsumableItem item in g.items)
                    item.tag = textAsset.name;


            Cache[textAsset.name] = g;
                return g;
            }
            catch (System.Exception ex) {
                Debug.LogError(ex);
                return null;
            }
    }

}
