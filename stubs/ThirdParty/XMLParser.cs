// Replacement of the third-party XMLParser/XMLNode script: System.Xml underneath, values read by "a>0>b>2>@c" paths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

public class XMLParser
{
	// Text that is not well-formed XML gives an empty node (every GetValue is null), as the script never threw.
	// Top-level elements (one or several) sit under one container node, as in the script's node tree.
	public XMLNode Parse(string content)
	{
		XmlDocument doc = new XmlDocument();
		try
		{
			string text = content.TrimStart('\uFEFF', ' ', '\t', '\r', '\n');
			if (text.StartsWith("<?xml"))
				text = text.Substring(text.IndexOf("?>") + 2);
			doc.LoadXml("<xmlparser-root>" + text + "</xmlparser-root>");
		}
		catch (XmlException e)
		{
			Host.Write("XMLParser: not XML (" + e.Message + ")");
			doc = new XmlDocument();
		}
		return new XMLNode(doc.DocumentElement ?? (XmlNode)doc);
	}
}

public class XMLNode
{
	XmlNode node;

	public XMLNode(XmlNode node) { this.node = node; }

	// Names and indexes alternate from the document element ("a>0>b>2"), then "@x" for an attribute or
	// "_text" for the element's own text. Null when anything on the way is absent or the path ends on an element.
	public string GetValue(string path)
	{
		string[] bits = path.Split('>');
		XmlNode cur = node;
		List<XmlElement> list = null;
		for (int i = 0; i < bits.Length; i++)
		{
			string bit = bits[i];
			if (list != null)
			{
				int idx;
				if (!int.TryParse(bit, out idx) || idx < 0 || idx >= list.Count)
					return null;
				cur = list[idx];
				list = null;
			}
			else if (bit.StartsWith("@"))
			{
				XmlAttribute a = cur.Attributes == null ? null : cur.Attributes[bit.Substring(1)];
				return i == bits.Length - 1 && a != null ? a.Value : null;
			}
			else if (bit == "_text")
			{
				StringBuilder sb = null;
				foreach (XmlNode c in cur.ChildNodes)
					if (c.NodeType == XmlNodeType.Text || c.NodeType == XmlNodeType.CDATA)
						(sb = sb ?? new StringBuilder()).Append(c.Value);
				return i == bits.Length - 1 && sb != null ? sb.ToString() : null;
			}
			else
			{
				list = new List<XmlElement>();
				foreach (XmlNode c in cur.ChildNodes)
					if (c is XmlElement && c.Name == bit)
						list.Add((XmlElement)c);
				if (list.Count == 0)
					return null;
			}
		}
		return null;
	}
}
