/*
 * XML-mapped question holding its text and its answer elements.
 */
using System;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
public class Question {

	[XmlAttribute]
	public string text;


	[XmlElement("answer")]
	public Answer[] answers;
}
