/*
 * Tests reading and writing custom document properties, by file path through FormBase and on an
 * open document through FormEditor, and the daily log that FormBase writes. Each property test
 * builds a fresh document whose WorkLimit property is 2026/12/31. Setting returns the previous
 * value, or null when the property did not exist. A value that does not fit the requested type
 * throws InvalidDataException and writes nothing.
 */
using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using static KnowledgeFileManager.Tests.TestSupport;

namespace KnowledgeFileManager.Tests
{
    public class PropertyAndLogTests
    {
        private static string NewDocument()
        {
            // Resetting deletes and rebuilds the whole base folder, so earlier tests leave no
            // properties behind and folder B exists for the new file.
            ResetBaseFolder();
            string path = BaseFolder + "/B/props.docx";
            MakeDocx( path, "Props", "Report", "2026/12/31" );
            return path;
        }

        [Fact]
        public void FilePropertyIsWrittenReplacedAndReadBack()
        {
            string path = NewDocument();

            Assert.Null( FormBase.SetCustomProperty( path, "Owner", "Yamada", FormBase.PropertyTypes.Text ) );
            Assert.Equal( "Yamada", FormBase.GetCustomProperty( path, "Owner" ) );
            Assert.Equal( "Yamada", FormBase.SetCustomProperty( path, "Owner", "Sato", FormBase.PropertyTypes.Text ) );
            Assert.Equal( "Sato", FormBase.GetCustomProperty( path, "Owner" ) );
            Assert.Equal( "2026/12/31", FormBase.GetCustomProperty( path, "WorkLimit" ) );
            Assert.Null( FormBase.GetCustomProperty( path, "Missing" ) );
        }

        [Fact]
        public void ValueOfTheWrongTypeIsRefusedAndLeavesTheFile()
        {
            string path = NewDocument();
            byte[] before = File.ReadAllBytes( path );

            // A string is not accepted as a YesNo value, so the call throws InvalidDataException.
            Assert.Throws<InvalidDataException>( () => FormBase.SetCustomProperty( path, "Done", "yes", FormBase.PropertyTypes.YesNo ) );
            // Comparing every byte shows that the refused write left the file untouched.
            Assert.Equal( before, File.ReadAllBytes( path ) );

            FormBase.SetCustomProperty( path, "Done", true, FormBase.PropertyTypes.YesNo );
            // A boolean property reads back as the lowercase text "true".
            Assert.Equal( "true", FormBase.GetCustomProperty( path, "Done" ) );
        }

        [Fact]
        public void EditorSetsPropertyOnAnOpenDocument()
        {
            string path = NewDocument();
            using ( WordprocessingDocument doc = WordprocessingDocument.Open( path, true ) )
            {
                Assert.Equal( "2026/12/31", FormEditor.SetCustomProperty( doc, "WorkLimit", "2027/02/01", FormBase.PropertyTypes.Text ) );
                Assert.Throws<InvalidDataException>( () => FormEditor.SetCustomProperty( doc, "Count", 1.5, FormBase.PropertyTypes.NumberInteger ) );
            }
            // The path is read only after the using block has disposed the open document.
            Assert.Equal( "2027/02/01", FormBase.GetCustomProperty( path, "WorkLimit" ) );
            Assert.Null( FormBase.GetCustomProperty( path, "Count" ) );
        }

        [Fact]
        public void LogAppendsTimeStampedLinesBesideTheProgram()
        {
            string log = Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "Log" + DateTime.Now.ToString( "yyyyMMdd" ) + ".LOG" );
            // File.Delete does nothing on a missing file; clearing today's log first lets the line
            // count reflect only this test.
            File.Delete( log );
            using ( FormBase form = new FormBase() )
            {
                form.LogWrite( "first" );
                form.LogWrite( new[] { "second", "third" } );
            }

            string[] lines = File.ReadAllLines( log );
            // Each array element becomes its own line: one line plus two gives 3.
            Assert.Equal( 3, lines.Length );
            Assert.Matches( @"^\[\d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2}\.\d{4}\]first$", lines[0] );
            Assert.EndsWith( "]third", lines[2] );
        }
    }
}
