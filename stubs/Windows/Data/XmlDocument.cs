// Stand-in for the Windows Runtime: the XML documents that notifications are made of.
namespace Windows.Data.Xml.Dom
{
    public sealed class XmlDocument
    {
        private readonly global::System.Xml.XmlDocument _document = new global::System.Xml.XmlDocument();

        public void LoadXml(string xml) { _document.LoadXml(xml); }

        public string GetXml() { return _document.OuterXml; }

        internal global::System.Xml.XmlDocument Document { get { return _document; } }
    }
}
