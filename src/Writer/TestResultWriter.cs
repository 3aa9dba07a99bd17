/*
 * Serialises a test result as indented UTF-8 XML without a byte-order mark or XML declaration,
 * written through the supplied content writer. The tree runs AxUnitTestResult, TestResults, one
 * TestResult per test named by TestName, then a TestCases list of TestCaseResult elements with Id,
 * Parameter and Result, each holding a FailedAsserts list. XmlBuilder returns the same instance
 * from every call, so nesting follows only the order of Start and End calls, not the variable they
 * are made on.
 */
using System.IO;
using System.Text;
using System.Xml;
using AxUnit.Runner.Core.Results.TestingResult;

namespace AxUnit.Runner.Core.Writer
{
   public class TestResultWriter
   {
      private WriteContent WriteContentFn { get; }

      public TestResultWriter(WriteContent writeContentFn)
      {
         WriteContentFn = writeContentFn;
      }
#pragma warning disable CA1508 // Avoid dead conditional code
      public void WriteTo(string fileFullName, AxUnitTestResult result)
      {
         WriteContentFn(fileFullName, (stream =>
         {
            var xmlWriterSettings = new XmlWriterSettings
            {
               Indent = true,
               Encoding = new UTF8Encoding(false),
               OmitXmlDeclaration = true
            };

            using (var xmlWriter = XmlWriter.Create(stream, xmlWriterSettings))
            {
               var xml = new XmlBuilder(xmlWriter);

               xml.Start("AxUnitTestResult");
               {
                  var testResultsElement = xml.Start("TestResults");
                  {
                     foreach (var testResult in result.TestResults)
                     {
                        var testResultElement = testResultsElement.Start("TestResult")
                           .AddAttr("TestName", testResult.TestName);

                        var testCases = testResultElement.Start("TestCases");
                        foreach (var testCaseResult in testResult.TestCases)
                        {
                           // Parameter and Result are written with ToString, so Result holds the
                           // status's enum name.
                           var testCaseResultElement = testCases.Start("TestCaseResult")
                              .AddAttr("Id", testCaseResult.Id)
                              .AddAttr("Parameter", testCaseResult.TestCaseParameter.ToString())
                              .AddAttr("Result", testCaseResult.TestStatus.ToString());


                           // Stays empty for a passing case. Each failed assert adds two sibling
                           // elements: TestDetailSummary with the message from Item2, then
                           // Location with the source position from Item1.
                           var failedAsserts = testCaseResultElement.Start("FailedAsserts");
                           foreach (var failedAssert in testCaseResult.FailedAsserts)
                           {
                              failedAsserts.Start("TestDetailSummary")
                                .AddAttr("Message", failedAssert.Item2)
                                .End();
                              failedAsserts.Start("Location")
                                 .AddAttr("source-name", failedAssert.Item1.SourceName)
                                 .AddAttr("start-line", failedAssert.Item1.StartLine.ToString())
                                 .AddAttr("end-line", failedAssert.Item1.EndLine.ToString())
                                 .AddAttr("start-column", failedAssert.Item1.StartColumn.ToString())
                                 .AddAttr("end-column", failedAssert.Item1.EndColumn.ToString())
                                 .End();
                           }
                           // Closes in reverse order of opening: FailedAsserts, TestCaseResult,
                           // then after the loop TestCases and TestResult.
                           failedAsserts.End();
                           testCaseResultElement.End();
                        }
                        testCases.End();
                        testResultElement.End();
                     }
                  }
                  xml.End();
               }
            }
         }));
      }
#pragma warning restore CA1508 // Avoid dead conditional code
   }
}
