// Stand-in for the Java BibTeX parser that the add-in ran through IKVM (bibtex.dom, bibtex.parser and the
// java.util.List it hands back), which no registry here serves. It reads .bib files as BibTeX does:
// text outside entries is skipped; @string, @preamble and @comment give nodes that are not entries.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using bibtex.dom;

namespace java.util
{
    public class List
    {
        private readonly System.Collections.Generic.List<object> items = new System.Collections.Generic.List<object>();

        public int size() => items.Count;

        public object get(int index) => items[index];

        internal void add(object item) => items.Add(item);
    }
}

namespace bibtex.dom
{
    public class BibtexFile
    {
        private readonly java.util.List entries = new java.util.List();

        public java.util.List getEntries() => entries;

        internal void addEntry(BibtexNode node) => entries.add(node);
    }

    /// <summary>A node of a .bib file: an entry, or an @string, @preamble or @comment.</summary>
    public class BibtexNode
    {
    }

    public class BibtexEntry : BibtexNode
    {
        internal readonly Dictionary<string, BibtexAbstractValue> Fields =
            new Dictionary<string, BibtexAbstractValue>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The field's value, whatever the case of its name; null where it is missing.</summary>
        public BibtexAbstractValue getFieldValue(string name)
            => Fields.TryGetValue(name, out BibtexAbstractValue value) ? value : null;
    }

    /// <summary>A field value as BibTeX prints it: strings in braces, numbers and macro names bare, parts joined by #.</summary>
    public class BibtexAbstractValue
    {
        private readonly string text;

        internal BibtexAbstractValue(string text)
        {
            this.text = text;
        }

        public string toString() => text;
    }
}

namespace bibtex.parser
{
    public class BibtexParser
    {
        private readonly bool throwAllParseExceptions;
        private string input;
        private int pos;

        /// <summary>With false, an entry that can't be parsed is skipped and parsing goes on.</summary>
        public BibtexParser(bool throwAllParseExceptions)
        {
            this.throwAllParseExceptions = throwAllParseExceptions;
        }

        public void parse(BibtexFile file, string fileName)
        {
            input = File.ReadAllText(fileName);
            pos = 0;
            while ((pos = input.IndexOf('@', pos)) >= 0)
            {
                int start = ++pos;
                try
                {
                    file.addEntry(ParseNode());
                }
                catch (FormatException)
                {
                    if (throwAllParseExceptions)
                        throw;
                    pos = start;
                }
            }
        }

        private BibtexNode ParseNode()
        {
            string type = Identifier().ToLowerInvariant();
            // As in BibTeX, what follows @comment is skipped like any text outside an entry.
            if (type == "comment")
                return new BibtexNode();
            char close = Expect('{', '(') == '{' ? '}' : ')';
            if (type == "preamble")
                Value();
            else if (type == "string")
                Field(new Dictionary<string, BibtexAbstractValue>());
            else
            {
                var entry = new BibtexEntry();
                int keyEnd = input.IndexOfAny(new[] { ',', close }, pos);
                if (keyEnd < 0)
                    throw new FormatException("Unterminated entry");
                pos = keyEnd;
                while (Expect(',', close) == ',')
                {
                    if (Peek() == close)
                    {
                        pos++;
                        break;
                    }
                    Field(entry.Fields);
                }
                return entry;
            }
            Expect(close);
            return new BibtexNode();
        }

        private void Field(Dictionary<string, BibtexAbstractValue> fields)
        {
            string name = Identifier();
            Expect('=');
            fields[name] = Value();
        }

        private BibtexAbstractValue Value()
        {
            var parts = new List<string> { ValuePart() };
            while (Peek() == '#')
            {
                pos++;
                parts.Add(ValuePart());
            }
            return new BibtexAbstractValue(string.Join(" # ", parts));
        }

        private string ValuePart()
        {
            char c = Peek();
            if (c == '{')
                return "{" + Braced() + "}";
            if (c == '"')
                return "{" + Quoted() + "}";
            return Identifier();
        }

        /// <summary>Reads a braced text with its nested braces, and returns what stands inside the outer pair.</summary>
        private string Braced()
        {
            int start = ++pos, depth = 1;
            for (; pos < input.Length && depth > 0; pos++)
                depth += input[pos] == '{' ? 1 : input[pos] == '}' ? -1 : 0;
            if (depth > 0)
                throw new FormatException("Unbalanced braces");
            return input.Substring(start, pos - start - 1);
        }

        private string Quoted()
        {
            var text = new StringBuilder();
            for (pos++; pos < input.Length && input[pos] != '"'; )
                text.Append(input[pos] == '{' ? "{" + Braced() + "}" : input[pos++].ToString());
            if (pos >= input.Length)
                throw new FormatException("Unterminated string");
            pos++;
            return text.ToString();
        }

        /// <summary>A name, number or macro: a run of characters that BibTeX does not reserve.</summary>
        private string Identifier()
        {
            Peek();
            int start = pos;
            while (pos < input.Length && !char.IsWhiteSpace(input[pos]) && "\"#%'(),={}@".IndexOf(input[pos]) < 0)
                pos++;
            if (pos == start)
                throw new FormatException("Name expected at " + pos);
            return input.Substring(start, pos - start);
        }

        /// <summary>Skips white space and returns the next character, or NUL at the end.</summary>
        private char Peek()
        {
            while (pos < input.Length && char.IsWhiteSpace(input[pos]))
                pos++;
            return pos < input.Length ? input[pos] : '\0';
        }

        private char Expect(params char[] allowed)
        {
            char c = Peek();
            if (Array.IndexOf(allowed, c) < 0)
                throw new FormatException("'" + allowed[0] + "' expected at " + pos);
            pos++;
            return c;
        }
    }
}
