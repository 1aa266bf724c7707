/*
 * Deserializes clothing items from a text asset and caches each successful result by asset name;
 * tags come from the XML itself.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WearItems {
    public static string DEF_2 = "YOUR_SECRET_KEY_HERE";

    [XmlElement("WearItem")]
    public WearItem[] items;

    public static Dictionary<string, WearItems> WearItemsCache = new Dictionary<string, WearItems>();

    public static WearItems Load(TextAsset textAsset) {

        // A hit returns the cached object itself, so changes to its items show in later loads.
        // Failures are not cached and return null.
        if (WearItemsCache.ContainsKey(textAsset.name))
            return WearItemsCache[textAsset.name];


        try {
            StringReader reader = new StringReader(textAsset.text);
            XmlSerializer ser = new XmlSerializer(typeof(WearItems));

            WearItems g = (WearItems)ser.Deserialize(reader);

            WearItemsCache[textAsset.name] = g;

            return g;
        } catch (System.Exception ex) {
            Debug.LogError(ex);
            return null;
        }
    }

}
