/*
 * XmlSerializer fills this item record from XML attributes; tag has no attribute mapping, and the
 * loaders overwrite it with the asset name.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class ConsumableItem {

    public string tag;

    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public string icon;

    [XmlAttribute]
    public int price;

    [XmlAttribute]
    public int unlockDay;

    [XmlAttribute]
    public string data;

    [XmlAttribute]
    public int effect;

    [XmlAttribute]
    public string disease;

    /// <summary>
    /// Returns data as an int, or 0 when it is null or not numeric, e.g. "x" gives 0.
    /// </summary>
    public int getIntData() {
        try {
            return int.Parse(data);

        } catch {
            return 0;
        }
    }
}
