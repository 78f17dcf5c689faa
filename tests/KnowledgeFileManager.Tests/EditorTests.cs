/*
 * xUnit tests that drive the document editor opened by the main window's New document button.
 * Saving writes a Word document whose package properties, laid-out paragraphs and WorkLimit custom
 * property are checked, and whose row then appears in the list. Invalid or clashing titles and a
 * failing layout raise messages and leave folder A unchanged. Two text templates in different
 * encodings fill the description, and GetCode identifies encodings from raw bytes. Dialogs are
 * answered through the shared Answer helper, whose returned list holds the messages shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using Xunit;
using static KnowledgeFileManager.Tests.TestSupport;

namespace KnowledgeFileManager.Tests
{
    public class EditorTests
    {
        /// <summary>
        /// Saved file names embed the day in yyyyMMdd form, so expected paths are built with the
        /// same format.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString( "yyyyMMdd" );

        /// <summary>
        /// Clicks New document and hands the editor to the given action.
        /// </summary>
        private static System.Collections.Generic.List<string> Edit( FormList form, Action<FormEditor> fill, string[] templates = null )
        {
            // Counts template dialogs seen so far, so each template button click opens the next
            // path in templates; the array needs at least as many entries as clicks.
            int template = 0;
            // Every dialog shown during the click comes here: the editor goes to the caller's fill
            // action, and any other dialog is treated as the template file dialog.
            return Answer( () => Find<Button>( form, "btnNewDocument" ).PerformClick(), dialog: d =>
            {
                if ( d is FormEditor editor )
                {
                    fill( editor );
                    return;
                }
                // The file dialog of the template button: type the path and open it.
                d.Controls.OfType<ComboBox>().First( c => c.DropDownStyle == ComboBoxStyle.DropDown ).Text = templates[template++];
                d.Controls.OfType<Button>().First( b => b.Text == "Open" ).PerformClick();
            } );
        }

        private static void PickDate( FormEditor editor, string button, DateTime date )
        {
            // Clicking the date button is expected to add exactly one MonthCalendar to the editor,
            // since Single throws otherwise.
            Find<Button>( editor, button ).PerformClick();
            MonthCalendar calendar = editor.Controls.OfType<MonthCalendar>().Single();
            calendar.SetDate( date );
            // SetDate does not raise DateSelected, so the selection handler is invoked directly
            // with a one-day range.
            Raise( calendar, "OnDateSelected", new DateRangeEventArgs( date, date ) );
        }

        [Fact]
        public void SaveWritesLaidOutDocumentWithPropertiesAndListsIt()
        {
            using ( FormList form = OpenMainWindow() )
            {
                var shown = Edit( form, editor =>
                {
                    Assert.Equal( "新規文書", editor.Text );
                    Find<TextBox>( editor, "txtTitle" ).Text = "Weekly";
                    Find<ComboBox>( editor, "lstCategory" ).SelectedIndex = 1;
                    Find<ComboBox>( editor, "lstAuthor" ).SelectedIndex = 2;
                    // One radio button is set in each of three groups; their captions show up in
                    // the attribute paragraph checked below.
                    Find<RadioButton>( editor, "TaskAttr10" ).Checked = true;
                    Find<RadioButton>( editor, "TaskAttr21" ).Checked = true;
                    Find<RadioButton>( editor, "TaskAttr31" ).Checked = true;
                    PickDate( editor, "btnLimitDate", new DateTime( 2027, 1, 15 ) );
                    // Moving the trackbar must mirror the value into the progress text box before
                    // saving.
                    Find<TrackBar>( editor, "trackProgress" ).Value = 50;
                    Assert.Equal( "50", Find<TextBox>( editor, "txtProgress" ).Text );
                    Find<TextBox>( editor, "txtDescription" ).Lines = new[] { "line one", "line two" };
                    Find<Button>( editor, "btnSave" ).PerformClick();
                } );

                // A successful save shows no message box at all.
                Assert.Empty( shown );
                // The file lands in A, the folder selected when the window opens, named R_ + day +
                // _ + title + .docx.
                string path = BaseFolder + "/A/R_" + Today + "_Weekly.docx";
                using ( WordprocessingDocument doc = WordprocessingDocument.Open( path, false ) )
                {
                    Assert.Equal( "Weekly", doc.PackageProperties.Title );
                    Assert.Equal( "手順", doc.PackageProperties.Category );
                    Assert.Equal( "鈴木", doc.PackageProperties.Creator );
                    // InnerText joins all runs of a paragraph, so label and value pairs appear
                    // without separators, as in the expected strings below.
                    string[] paragraphs = doc.MainDocumentPart.Document.Body.Elements<DocumentFormat.OpenXml.Wordprocessing.Paragraph>().Select( p => p.InnerText ).ToArray();
                    Assert.Equal( "Weekly", paragraphs[0] );
                    Assert.Contains( "作成者鈴木作成日" + DateTime.Now.ToString( "yyyy/MM/dd" ), paragraphs );
                    Assert.Contains( "優先度高難易度難公開社外", paragraphs );
                    Assert.Contains( "作業期限2027/01/15開始予定", paragraphs );
                    Assert.Contains( "判定未判定進捗50", paragraphs );
                    // The description lines must be the two paragraphs right after the one whose
                    // text is the heading 内容.
                    Assert.Equal( new[] { "line one", "line two" }, paragraphs.SkipWhile( p => p != "内容" ).Skip( 1 ).Take( 2 ) );
                }
                Assert.Equal( "2027/01/15", FormBase.GetCustomProperty( path, "WorkLimit" ) );

                DataGridViewRow row = Row( form, "R_" + Today + "_Weekly.docx" );
                // Cell 0 holds the file name; cells 1 to 3 hold title, category and limit.
                Assert.Equal( new object[] { "Weekly", "手順", "2027/01/15" }, row.Cells.Cast<DataGridViewCell>().Skip( 1 ).Take( 3 ).Select( c => c.Value ) );
            }
        }

        [Fact]
        public void SaveRefusesEmptyInvalidOrExistingTitleAndCancelWritesNothing()
        {
            using ( FormList form = OpenMainWindow() )
            {
                // A file already named for the title Twice on today's date makes the third save
                // attempt collide.
                MakeDocx( BaseFolder + "/A/R_" + Today + "_Twice.docx", "Twice", "Report", "" );
                var shown = Edit( form, editor =>
                {
                    TextBox title = Find<TextBox>( editor, "txtTitle" );
                    Button save = Find<Button>( editor, "btnSave" );
                    // Three saves in turn use an empty title, a title containing a slash and the
                    // existing title; the first three expected messages below follow this order.
                    save.PerformClick();
                    title.Text = "a/b";
                    save.PerformClick();
                    title.Text = "Twice";
                    save.PerformClick();
                    // A document that cannot be laid out is reported and not left behind.
                    title.Text = "Broken";
                    // A language with no message texts is what makes the layout step fail here.
                    editor.Language = "none";
                    save.PerformClick();
                    Assert.True( editor.Visible );
                    Find<Button>( editor, "btnCancel" ).PerformClick();
                } );

                // Each of the first two warnings joins the shared heading message and the specific
                // reason, every line ended by CRLF; the name clash gives one bare message.
                Assert.Equal( new[]
                {
                    Message( "W0008" ) + "\r\n" + Message( "W0100" ) + "\r\n",
                    Message( "W0008" ) + "\r\n" + Message( "W0010" ) + "\r\n",
                    Message( "W0006" )
                }, shown.Take( 3 ) );
                // The fourth message is the error report, whose text ends with the name of the
                // failing method.
                Assert.EndsWith( " in SaveDocument()", Assert.Single( shown.Skip( 3 ) ) );
                // Only the pre-made Twice file and the three starting files of A remain, so no
                // Broken document or partial file was written; the ordinal sort fixes the order.
                Assert.Equal( new[] { "R_" + Today + "_Twice.docx", "memo.docx", "notes.txt", "plan.docx" }, Directory.GetFiles( BaseFolder + "/A" ).Select( Path.GetFileName ).OrderBy( n => n, StringComparer.Ordinal ) );
            }
        }

        [Fact]
        public void TemplatesInUtf8AndShiftJisLoadIntoTheDescription()
        {
            // Templates sit outside the base folder, in a fixed temp subfolder that each run
            // overwrites.
            string folder = Path.Combine( Path.GetTempPath(), "KnowledgeFileManager.Templates" );
            Directory.CreateDirectory( folder );
            // The file is written without a byte-order mark, so its encoding must be told from the
            // bytes alone.
            File.WriteAllText( folder + "/utf8.txt", "作業手順\n確認事項", new UTF8Encoding( false ) );
            File.WriteAllText( folder + "/sjis.txt", "議事録の雛形", Encoding.GetEncoding( 932 ) );

            using ( FormList form = OpenMainWindow() )
            {
                string[] lines = null;
                Edit( form, editor =>
                {
                    // Two clicks load the two templates in order; the expected three lines show
                    // that the second text is appended after the first instead of replacing it.
                    Find<Button>( editor, "btnTemplateFile" ).PerformClick();
                    Find<Button>( editor, "btnTemplateFile" ).PerformClick();
                    lines = Find<TextBox>( editor, "txtDescription" ).Lines;
                    // Cancel closes the editor, which ends the dialog handling in Edit.
                    Find<Button>( editor, "btnCancel" ).PerformClick();
                }, new[] { folder + "/utf8.txt", folder + "/sjis.txt" } );

                Assert.Equal( new[] { "作業手順", "確認事項", "議事録の雛形" }, lines );
            }
        }

        [Fact]
        public void GetCodeTellsEachEncoding()
        {
            // Japanese text makes the multibyte encodings produce different byte patterns; pure
            // ASCII would look the same in all of them.
            const string japanese = "日本語の文書テンプレートです";
            // ASCII and UTF-16 are expected as the very same Encoding instances, the others by
            // code page: 65001 UTF-8, 932 Shift JIS, 51932 EUC-JP, 50220 ISO-2022-JP.
            Assert.Same( Encoding.ASCII, FormEditor.GetCode( Encoding.ASCII.GetBytes( "plain" ) ) );
            Assert.Same( Encoding.Unicode, FormEditor.GetCode( Encoding.Unicode.GetBytes( "Text" ) ) );
            Assert.Equal( 65001, FormEditor.GetCode( Encoding.UTF8.GetBytes( japanese ) ).CodePage );
            Assert.Equal( 932, FormEditor.GetCode( Encoding.GetEncoding( 932 ).GetBytes( japanese ) ).CodePage );
            Assert.Equal( 51932, FormEditor.GetCode( Encoding.GetEncoding( 51932 ).GetBytes( japanese ) ).CodePage );
            Assert.Equal( 50220, FormEditor.GetCode( Encoding.GetEncoding( 50220 ).GetBytes( japanese ) ).CodePage );
            // Bytes that fit none of the encodings give null.
            Assert.Null( FormEditor.GetCode( new byte[] { 0x01, 0x02, 0xFF } ) );
        }
    }
}
