/*
 * Turns a coverage meta XML stream into a FunctionCoverageData. Read first loads the whole
 * document through a reader that validates it against an XSD embedded in the assembly, so a
 * document that fails the schema throws before any data is read. It then queries the functions and
 * the MetaData element from the loaded tree. The function and trace point lists are lazy
 * sequences: their XPath queries and int.Parse calls run only when a consumer enumerates them, and
 * they run again on every enumeration.
 */
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Reflection;

namespace AxUnit.Runner.Core.FileReader
{
    public class CoverageMetaReader
    {
        /// <summary>
        /// Reads meta information from an given xml string (content of file) and returns
        /// it as a <see cref="FunctionCoverageData"/> instance.
        /// </summary>
        /// <param name="xmlStream">Content of the meta-info file as <see cref="Stream"/></param>
        /// <returns>Meta information about function coverage as <see cref="FunctionCoverageData"/>.</returns>
        public static FunctionCoverageData Read(Stream xmlStream)
        {
            var doc = ReadXmlDocument(xmlStream);

            var root = doc.DocumentElement;
            // Nothing is parsed here yet, so a malformed StartLine only throws later, when the
            // returned sequence is walked.
            IEnumerable<FunctionCoverage> data = ReadCoverageData(root);
            CoverageMetaInfo info = ReadCoverageMetaInfo(root);

            return new FunctionCoverageData(data, info);
        }

        private static CoverageMetaInfo ReadCoverageMetaInfo(XmlElement doc)
        {
            // The leading // searches the whole document, not just the part below the element
            // passed in.
            var metaInfo = doc.SelectNodes("//MetaData");

            var result = new CoverageMetaInfo();

            // Zero or several MetaData elements leave the defaults, Version 0 and an empty
            // ArrayName, which IsValid rejects.
            if (metaInfo.Count == 1)
            {
                var element = metaInfo[0] as XmlElement;

                // A missing attribute gives an empty string, which int.Parse rejects with a
                // FormatException.
                result.Version    = int.Parse(element.GetAttribute("Version"));
                result.ArrayName = element.GetAttribute("TracePointArray");
            }

            return result;
        }

        // Reads all functions except ASSERT functions in the given xml document
        private static IEnumerable<FunctionCoverage> ReadCoverageData(XmlElement doc)
        {
            var functionNodes = doc.SelectNodes("//Function").Cast<XmlElement>();

            foreach (var current in functionNodes)
            {
                var tracePoints = current.SelectNodes("TracePoint")
                                         .Cast<XmlElement>()
                                         .Select(ReadTracePoint);

                var name = current.GetAttribute("Name");
                var line = current.GetAttribute("StartLine");
                var sourceName = current.GetAttribute("SourceName");

                // Functions whose name starts with assert_ in any letter case, such as
                // Assert_Equal, are dropped, and their StartLine is then never parsed.
                if (!name.ToLower().StartsWith("assert_"))
                {
                    yield return new FunctionCoverage(name, int.Parse(line), tracePoints)
                    {
                        SourceName = sourceName
                    };
                }
            }
        }

        // Reads a tracepoint from a given xml node
        private static TracePoint ReadTracePoint(XmlElement tracePointNode)
        {
            var name = tracePointNode.GetAttribute("Name");
            var locations = tracePointNode.SelectNodes("Location")
                                          .Cast<XmlElement>()
                                          .Select(ReadLocation);

            return new TracePoint(name, locations);
        }

        // Reads a location from a xml node
        private static CodeLocation ReadLocation(XmlElement locationNode)
        {
            var filename      = locationNode.GetAttribute("SourceName");
            var startLineAttr = locationNode.GetAttribute("StartLine");
            var endLineAttr   = locationNode.GetAttribute("EndLine");

            var startline = int.Parse(startLineAttr);
            var endline   = int.Parse(endLineAttr);

            // Only line numbers are read here, so both columns are 0.
            return new CodeLocation(filename, startline, endline, 0, 0);
        }

        private static XmlDocument ReadXmlDocument(Stream xmlStream)
        {
            var doc          = new XmlDocument();
            var validationSettings = new XmlReaderSettings();
            
            // With schema validation on and no validation event handler, a validation error makes
            // doc.Load throw an XmlSchemaValidationException.
            using (var schema = GetSchema())
            using (var schemaReader = XmlReader.Create(schema))
                validationSettings.Schemas.Add("", schemaReader);
            validationSettings.ValidationType = ValidationType.Schema;
            
            using (var reader = XmlReader.Create(xmlStream, validationSettings))
                doc.Load(reader);

            return doc;
        }

        private static Stream GetSchema()
        {
            // The schema is a manifest resource looked up in the assembly that calls this method,
            // which is this class's own assembly. If no such resource exists, the stream is null
            // and XmlReader.Create throws.
            var callingAssembly = Assembly.GetCallingAssembly();
            return callingAssembly.GetManifestResourceStream("AxUnit.Runner.Core.Assets.CoverageMeta.xsd");
        }
    }
}
