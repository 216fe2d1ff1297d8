// Stand-in for Word's object model (Microsoft.Office.Interop.Word): Word itself is the host and is not
// rebuilt; this holds the install folder and the bibliography sources that the add-in reads and adds.
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        /// <summary>The folder Word is installed in.</summary>
        public string Path { get; set; }

        public Bibliography Bibliography { get; } = new Bibliography();
    }

    public class Bibliography
    {
        public Sources Sources { get; } = new Sources();
    }

    public class Sources : IEnumerable
    {
        private readonly List<Source> sources = new List<Source>();

        public int Count => sources.Count;

        /// <summary>Adds a source; XML that does not parse is refused, as Word refuses a source it can't read.</summary>
        public void Add(string data)
        {
            new XmlDocument().LoadXml(data);
            sources.Add(new Source { XML = data });
        }

        public IEnumerator GetEnumerator() => sources.GetEnumerator();
    }

    public class Source
    {
        public string XML { get; internal set; }
    }
}
