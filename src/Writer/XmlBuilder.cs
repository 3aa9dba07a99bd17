/*
 * Thin fluent wrapper over an XmlWriter: each call writes straight to the writer and returns the
 * same builder, so element nesting is decided only by the order of Start and End calls.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace AxUnit.Runner.Core.Writer
{
   [SuppressMessage("Microsoft.Globalization", "CA1307:SpecifyStringComparison", 
                    MessageId = "System.String.StartsWith(System.String)")]
   internal class XmlBuilder
   {
      private XmlWriter Writer { get; }

      public XmlBuilder(XmlWriter writer)
      {
         Writer = writer;
      }

      public XmlBuilder Start(string name)
      {
         Writer.WriteStartElement(name);
         return this;
      }

      public XmlBuilder AddAttr(string name, string value)
      {
         Writer.WriteAttributeString(name, value);
         return this;
      }

      /// <summary>
      /// Closes the innermost open element.
      /// </summary>
      public XmlBuilder End()
      {
         Writer.WriteEndElement();
         return this;
      }
   }
}
