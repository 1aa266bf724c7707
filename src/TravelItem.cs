/*
 * Consumable item extended with travel details read from XML attributes.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class TravelItem : ConsumableItem {

    [XmlAttribute("short")]
    public string shortName;

    [XmlAttribute]
    public int position;

    [XmlAttribute]
    public int temperature;

    [XmlAttribute]
    public string info;

    [XmlAttribute]
    public bool city;

    /// <summary>
    /// Falls back to name when the short attribute is null or empty.
    /// </summary>
    public string GetShort() {
        if (shortName!= null && shortName.Length > 0) return shortName;
        return name;
    }
}
