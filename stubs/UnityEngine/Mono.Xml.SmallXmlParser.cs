// Stand-in for Mono.Xml.SmallXmlParser, the small streaming XML parser of the Unity engine's runtime
// library: reads elements, attributes, text and processing instructions and reports them to a handler.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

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

		private class AttrListImpl : IAttrList
		{
			public readonly List<string> names = new List<string>();
			public readonly List<string> values = new List<string>();

			public string[] GetNames() { return names.ToArray(); }
			public string[] GetValues() { return values.ToArray(); }
		}

		private TextReader reader;
		private IContentHandler handler;
		private readonly Stack<string> elements = new Stack<string>();
		private readonly StringBuilder buffer = new StringBuilder();
		private int line = 1;
		private int column;

		public void Parse(TextReader input, IContentHandler handler)
		{
			reader = input;
			this.handler = handler;
			elements.Clear();
			handler.OnStartParsing(this);
			while (Peek() >= 0) ReadContent();
			FlushText();
			if (elements.Count > 0) throw Error("Element " + elements.Peek() + " is not closed.");
			handler.OnEndParsing(this);
		}

		private Exception Error(string message) { return new Exception(string.Format("{0} (line {1}, column {2})", message, line, column)); }

		private int Peek() { return reader.Peek(); }

		private int Read()
		{
			int c = reader.Read();
			if (c == '\n') { line++; column = 0; } else column++;
			return c;
		}

		private void Expect(int c)
		{
			int r = Read();
			if (r != c) throw Error(string.Format("Expected '{0}' but got {1}", (char)c, r < 0 ? "end of input" : "'" + (char)r + "'"));
		}

		private static bool IsSpace(int c) { return c == ' ' || c == '\t' || c == '\r' || c == '\n'; }

		private void SkipSpaces() { while (IsSpace(Peek())) Read(); }

		private string ReadName()
		{
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				int c = Peek();
				if (c < 0 || IsSpace(c) || c == '=' || c == '>' || c == '/' || c == '?' || c == '<' || c == '"' || c == '\'') break;
				sb.Append((char)Read());
			}
			if (sb.Length == 0) throw Error("A name was expected.");
			return sb.ToString();
		}

		private void FlushText()
		{
			if (buffer.Length == 0) return;
			string text = buffer.ToString();
			buffer.Length = 0;
			bool blank = true;
			foreach (char ch in text) if (!IsSpace(ch)) { blank = false; break; }
			if (blank) handler.OnIgnorableWhitespace(text);
			else handler.OnChars(text);
		}

		private void ReadContent()
		{
			if (Peek() != '<')
			{
				int c = Read();
				if (c == '&') buffer.Append(ReadReference());
				else buffer.Append((char)c);
				return;
			}
			Read();
			int next = Peek();
			if (next == '/')
			{
				Read();
				FlushText();
				string name = ReadName();
				SkipSpaces();
				Expect('>');
				if (elements.Count == 0 || elements.Peek() != name) throw Error("End of element " + name + " does not match a start.");
				elements.Pop();
				handler.OnEndElement(name);
			}
			else if (next == '?')
			{
				Read();
				FlushText();
				string name = ReadName();
				SkipSpaces();
				StringBuilder text = new StringBuilder();
				while (true)
				{
					int c = Read();
					if (c < 0) throw Error("Unexpected end of input in a processing instruction.");
					if (c == '?' && Peek() == '>') { Read(); break; }
					text.Append((char)c);
				}
				handler.OnProcessingInstruction(name, text.ToString());
			}
			else if (next == '!')
			{
				Read();
				FlushText();
				ReadDeclaration();
			}
			else
			{
				FlushText();
				ReadStartElement();
			}
		}

		private void ReadDeclaration()
		{
			if (Peek() == '-')
			{
				Read();
				Expect('-');
				int dashes = 0;
				while (true)
				{
					int c = Read();
					if (c < 0) throw Error("Unexpected end of input in a comment.");
					if (c == '>' && dashes >= 2) return;
					dashes = c == '-' ? dashes + 1 : 0;
				}
			}
			if (Peek() == '[')
			{
				foreach (char ch in "[CDATA[") Expect(ch);
				StringBuilder text = new StringBuilder();
				while (true)
				{
					int c = Read();
					if (c < 0) throw Error("Unexpected end of input in a CDATA section.");
					text.Append((char)c);
					if (text.Length >= 3 && text.ToString(text.Length - 3, 3) == "]]>") break;
				}
				handler.OnChars(text.ToString(0, text.Length - 3));
				return;
			}
			int depth = 1;
			while (depth > 0)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of input in a declaration.");
				if (c == '<') depth++;
				else if (c == '>') depth--;
			}
		}

		private void ReadStartElement()
		{
			string name = ReadName();
			AttrListImpl attrs = new AttrListImpl();
			while (true)
			{
				SkipSpaces();
				int c = Peek();
				if (c == '/')
				{
					Read();
					Expect('>');
					handler.OnStartElement(name, attrs);
					handler.OnEndElement(name);
					return;
				}
				if (c == '>')
				{
					Read();
					elements.Push(name);
					handler.OnStartElement(name, attrs);
					return;
				}
				if (c < 0) throw Error("Unexpected end of input in element " + name + ".");
				string attr = ReadName();
				SkipSpaces();
				Expect('=');
				SkipSpaces();
				int quote = Read();
				if (quote != '"' && quote != '\'') throw Error("Attribute value of " + attr + " must be quoted.");
				StringBuilder value = new StringBuilder();
				while (true)
				{
					int v = Read();
					if (v < 0) throw Error("Unexpected end of input in attribute " + attr + ".");
					if (v == quote) break;
					if (v == '&') value.Append(ReadReference());
					else value.Append((char)v);
				}
				attrs.names.Add(attr);
				attrs.values.Add(value.ToString());
			}
		}

		private string ReadReference()
		{
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				int c = Read();
				if (c < 0) throw Error("Unexpected end of input in an entity reference.");
				if (c == ';') break;
				sb.Append((char)c);
			}
			string r = sb.ToString();
			switch (r)
			{
				case "amp": return "&";
				case "lt": return "<";
				case "gt": return ">";
				case "quot": return "\"";
				case "apos": return "'";
			}
			if (r.StartsWith("#x")) return char.ConvertFromUtf32(Convert.ToInt32(r.Substring(2), 16));
			if (r.StartsWith("#")) return char.ConvertFromUtf32(int.Parse(r.Substring(1)));
			throw Error("Unknown entity reference &" + r + ";");
		}
	}
}
