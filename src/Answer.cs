/*
 * XML-mapped answer option holding a short text, a full text and a flag marking the right answer.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class Answer {

    [XmlAttribute]
    public string text;


    [XmlAttribute]
    public string fullText;

    [XmlAttribute]
    public bool right;		
}
