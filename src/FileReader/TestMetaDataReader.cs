/*
 * Parses a test-case metadata XML stream into a TestCasesMetaData object. Read loads the stream
 * through a reader validated against an XSD embedded as a manifest resource. It then pulls the
 * suite name, the failed-assert variable and array size, the assert locations and the test cases
 * out by absolute XPath from the test-cases-meta root. Test cases and assert locations come from
 * lazy iterators, so their parse errors surface only when the returned collections are enumerated.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using AxUnit.Runner.Core.MetaData.CodeCoverage;
using AxUnit.Runner.Core.MetaData.TestCaseData;

namespace AxUnit.Runner.Core.FileReader
{
  public class TestMetaDataReader
  {
    /// <summary>
    /// Only an XmlException raised while loading is turned into ExpectedException with
    /// TestCaseMetaInfoFileCantRead. A missing node or attribute, or a non-numeric value read
    /// afterwards, escapes as a plain exception.
    /// </summary>
    public static TestCasesMetaData Read(Stream xmlStream)
    {
      XmlElement testMetaData;
      try {
        testMetaData = ReadXmlDocument(xmlStream).DocumentElement;
      } catch (XmlException e) {
        throw new ExpectedException(e, ErrorCodes.TestCaseMetaInfoFileCantRead);
      }

      var failedAssertData = ReadFailedAssertData(testMetaData.SelectSingleNode("/test-cases-meta/assert-locations") as XmlElement);
      var failedAssertLocations = ReadFailedAssertLocationData(testMetaData.SelectNodes("/test-cases-meta/assert-locations/location"));

      return new TestCasesMetaData(testMetaData.SelectSingleNode("/test-cases-meta/test-cases").Attributes["name"].Value,
                                   ReadTestCases(testMetaData),
                                   failedAssertData.variable,
                                   failedAssertData.arraySize,
                                   failedAssertLocations);
    }

    static IEnumerable<TestCase> ReadTestCases(XmlElement doc)
    {
      foreach (XmlElement testCaseNode in doc.SelectNodes("/test-cases-meta/test-cases/test-case").Cast<XmlElement>()) {
        yield return ReadTestCase(testCaseNode);
      }
    }

    /// <summary>
    /// Reads both attributes of the assert-locations element; for example, variable-name="fails"
    /// and array-size="8" give ("fails", 8).
    /// </summary>
    static (string variable, int arraySize) ReadFailedAssertData(XmlElement failedAssertLocationNode)
    =>
    (variable: failedAssertLocationNode.Attributes["variable-name"].Value, arraySize: int.Parse(failedAssertLocationNode.Attributes["array-size"].Value));

    static IEnumerable<AssertLocation> ReadFailedAssertLocationData(XmlNodeList locations)
    {
      foreach (XmlElement location in locations.Cast<XmlElement>()) {
        yield return AssertLocationData(location);
      }
    }

    /// <summary>
    /// The id is parsed as ushort, so a negative id or one above 65535 throws OverflowException
    /// once the location is enumerated.
    /// </summary>
    static AssertLocation AssertLocationData(XmlElement location)
    =>
        new AssertLocation(ushort.Parse(location.Attributes["id"].Value),
                           new CodeLocation(location.Attributes["source-name"].Value,
                                            int.Parse(location.Attributes["start-line"].Value),
                                            int.Parse(location.Attributes["end-line"].Value),
                                            int.Parse(location.Attributes["start-column"].Value),
                                            int.Parse(location.Attributes["end-column"].Value)));

    /// <summary>
    /// GetAttribute yields an empty string for an absent attribute, so id, name, result variable
    /// and parameter never come back null. The nested source-location element is optional, and
    /// SourceLocation stays unset when it is missing.
    /// </summary>
    static TestCase ReadTestCase(XmlElement testCaseNode)
    {
      string id = testCaseNode.GetAttribute("id");
      string name = testCaseNode.GetAttribute("name");
      string resultVariable = testCaseNode.GetAttribute("result-variable");
      string parameter = testCaseNode.GetAttribute("parameter");
      var result = new TestCase(id)
      {
        Name = name,
        ResultVariable = resultVariable,
        Parameter = parameter
      };

      XmlNode sourceLocationNode = testCaseNode.SelectSingleNode("source-location");
      if (sourceLocationNode != null) {
        result.SourceLocation =
            (
            file: sourceLocationNode.Attributes["file"].Value,
            line: int.Parse(sourceLocationNode.Attributes["line"].Value)
            );
      }

      return result;
    }

    /// <summary>
    /// The schema is registered for the empty target namespace, so elements must be unqualified to
    /// validate. The schema stream and its reader are disposed as soon as the schema is added to
    /// the settings.
    /// </summary>
    static XmlDocument ReadXmlDocument(Stream xmlStream)
    {
      XmlDocument doc = new XmlDocument();

      XmlReaderSettings readerSettings = new XmlReaderSettings();
      using (var schema = GetTestCasesSchema())
      using (var schemaReader = XmlReader.Create(schema))
        readerSettings.Schemas.Add("", schemaReader);
      readerSettings.ValidationType = ValidationType.Schema;

      // The caller keeps ownership of the stream; disposing the reader leaves it open.
      using (var reader = XmlReader.Create(xmlStream, readerSettings))
        doc.Load(reader);

      return doc;
    }

    static Stream GetTestCasesSchema()
    => Assembly.GetCallingAssembly().GetManifestResourceStream("AxUnit.Runner.Core.Assets.TestCasesMetaInfo.xsd");
  }
}
