using System.IO;
using System.Windows.Markup;
using System.Xml;

namespace Prideno.Source.Utility.Misc
{
	public static class CloneX
	{
		/// <summary>
		///   Creates a deep copy of the given user control
		/// </summary>
		/// <param name="control"> given control </param>
		/// <returns> deep copy of control </returns>
		public static object CloneUserControl(this object control)
		{
			// The copy is built by round-tripping through XAML, so anything XamlWriter cannot
			// save, such as event handlers, is missing from it.
			var xamlString = XamlWriter.Save(control);
			var stringReader = new StringReader(xamlString);
			var xmlReader = XmlReader.Create(stringReader);
			return XamlReader.Load(xmlReader);
		}
	}
}
