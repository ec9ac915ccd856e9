// Stand-in for Mono.Xml.SmallXmlParser, the small streaming XML parser of the Unity engine's runtime
// library: reads the document with System.Xml and reports elements, attributes, text and processing
// instructions to a handler.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mono.Xml
{
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
		}

		public interface IAttrList
		{
			string[] GetNames();
			string[] GetValues();
		}

		private class AttrList : IAttrList
		{
			public readonly List<string> names = new List<string>();
			public readonly List<string> values = new List<string>();

			public string[] GetNames() { return names.ToArray(); }
			public string[] GetValues() { return values.ToArray(); }
		}

		public void Parse(TextReader input, IContentHandler handler)
		{
			handler.OnStartParsing(this);
			using (XmlReader reader = XmlReader.Create(input, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
			{
				while (reader.Read())
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.Element:
							string name = reader.Name;
							bool empty = reader.IsEmptyElement;
							AttrList attrs = new AttrList();
							while (reader.MoveToNextAttribute())
							{
								attrs.names.Add(reader.Name);
								attrs.values.Add(reader.Value);
							}
							handler.OnStartElement(name, attrs);
							if (empty) handler.OnEndElement(name);
							break;
						case XmlNodeType.EndElement: handler.OnEndElement(reader.Name); break;
						case XmlNodeType.Text:
						case XmlNodeType.CDATA: handler.OnChars(reader.Value); break;
						case XmlNodeType.Whitespace:
						case XmlNodeType.SignificantWhitespace: handler.OnIgnorableWhitespace(reader.Value); break;
						case XmlNodeType.ProcessingInstruction: handler.OnProcessingInstruction(reader.Name, reader.Value); break;
					}
				}
			}
			handler.OnEndParsing(this);
		}
	}
}
