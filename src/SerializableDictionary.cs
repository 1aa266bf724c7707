/*
 * A Dictionary that XmlSerializer can write and read. Each entry becomes an item element holding a
 * key element and a value element, each filled by a serializer built for its type. The caller
 * writes the surrounding element, but ReadXml consumes it itself. Clone copies the entries into a
 * new dictionary.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using System;
 
public partial class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable, ICloneable {
    #region Constructors
 
    public SerializableDictionary() { }
    public SerializableDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) { }
    
    #endregion

    public object Clone()
    {
        // The entries are copied, but the key and value objects are shared with the original.
        return new SerializableDictionary<TKey, TValue>(this);
    }

    #region IXmlSerializable Members
 
    public System.Xml.Schema.XmlSchema GetSchema() {
        return null;
    }
 
    public void ReadXml(XmlReader reader) {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));
 
        // A self-closing element has no end tag, so reading past it is all that is needed.
        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();
 
        if (wasEmpty) return;
 
        // MoveToContent at the end of each item skips whitespace, so this check sees either the
        // next item or the closing tag.
        while (reader.NodeType != System.Xml.XmlNodeType.EndElement) {
            reader.ReadStartElement("item");
 
            reader.ReadStartElement("key");
            TKey key = (TKey)keySerializer.Deserialize(reader);
            reader.ReadEndElement();
 
            reader.ReadStartElement("value");
            TValue value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();
 
            // A repeated key in the XML throws here, since Add rejects duplicates.
            Add(key, value);
 
            reader.ReadEndElement();
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }
 
    public void WriteXml(XmlWriter writer) {
        XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        foreach (TKey key in Keys) {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            keySerializer.Serialize(writer, key);
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            TValue value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
 
    #endregion
}
