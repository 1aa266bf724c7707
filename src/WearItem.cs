/*
 * XML-mapped clothing record with models, textures, removal flags, temperature and effect, plus a
 * small record pairing a prefab with a tag.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class WearItem {

    [XmlAttribute]
    public string name;

    [XmlAttribute]
    public string tag;

    [XmlAttribute]
    public string icon;

    [XmlAttribute]
    public string model;

    [XmlAttribute]
    public string texture;

    [XmlAttribute]
    public string model2;

    [XmlAttribute]
    public string texture2;

    [XmlAttribute]
    public int price;

    [XmlAttribute]
    public int unlockDay;

    [XmlAttribute]
    public bool removeHead;

    [XmlAttribute]
    public bool removeFace;

    [XmlAttribute]
    public bool removeNeck;

    [XmlAttribute]
    public int temperature;

    [XmlAttribute]
    public int effect;

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor. The other constructor sets only
    /// tag and model, leaving numbers at zero and flags false.
    /// </summary>
    public WearItem() {

    }

    public WearItem(string tag, string model) {
        this.tag = tag;
        this.model = model;
        
    }
}

[Serializable]
public class WearItemsKey {

    [XmlAttribute]
    public string prefab;

    [XmlAttribute]
    public string tag;
}
