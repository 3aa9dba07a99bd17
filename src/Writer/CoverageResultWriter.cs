/*
 * Serialises a coverage result as indented UTF-8 XML without a byte-order mark or XML declaration,
 * written through the supplied content writer. Each function becomes a FunctionResult with its
 * name, start line and source name, holding CoveredBlocks with one Block per trace point, marked
 * covered True or False, and one Location per covered location inside that Block.
 */
using System.IO;
using System.Text;
using System.Xml;
using AxUnit.Runner.Core.Results.Coverage;

namespace AxUnit.Runner.Core.Writer
{
   public class CoverageResultWriter
   {
      private WriteContent WriteContentFn { get; }

      public CoverageResultWriter(WriteContent writeContentFn)
      {
         WriteContentFn = writeContentFn;
      }
#pragma warning disable CA1508 // Avoid dead conditional code
      public void WriteTo(string fileFullName, AxUnitCoverageResult result)
      {
         WriteContentFn(fileFullName, (stream =>
         {
            var xmlWriterSettings = new XmlWriterSettings
            {
               Indent = true,
               Encoding = new UTF8Encoding(false),
               OmitXmlDeclaration = true,
            };

            using (var xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
               var xml = new XmlBuilder(xmlWriter);

               xml.Start("CoverageResult");
               {
                  foreach (var coverageResult in result.CoverageResults)
                  {
                     var functionResultElement = xml.Start("FunctionResult")
                        .AddAttr("function", coverageResult.Name)
                        .AddAttr("StartLine", coverageResult.LineNumber.ToString())
                        .AddAttr("SourceName", coverageResult.SourceName);

                     // All these variables refer to the same XmlBuilder, so which one a call is
                     // made on doesn't matter; nesting comes only from call order.
                     var coveredBlocksElement = functionResultElement.Start("CoveredBlocks");
                     {
                        foreach (var tracePointResult in coverageResult.TracePointResults)
                        {
                           var blockElem = coveredBlocksElement.Start("Block")
                              .AddAttr("covered", tracePointResult.Covered.ToString());

                           foreach (var location in tracePointResult.CoveredLocations)
                           {
                              // Although called on coveredBlocksElement, this Location is written
                              // inside the still open Block, since XmlWriter nests under the
                              // innermost open element.
                              coveredBlocksElement.Start("Location")
                                 .AddAttr("SourceName", location.SourceName)
                                 .AddAttr("StartLine", location.StartLine.ToString())
                                 .AddAttr("EndLine", location.EndLine.ToString())
                                 .End();
                           }
                           // Closing the Block only after its locations keeps them inside it;
                           // moving this before the loop would make them siblings of the Block.
                           blockElem.End();
                        }
                     }
                     coveredBlocksElement.End();
                     functionResultElement.End();
                  }
               }
               // Closes the CoverageResult root.
               xml.End();
            }
         }));
      }
#pragma warning restore CA1508 // Avoid dead conditional code
   }
}
