/*
 * xUnit tests for file actions in the main window. A double-click hands the file to the desktop
 * opener and reloads the list, and dragging a grid row onto a folder node moves the file. A name
 * clash stops that move with a warning. Files dropped from outside are imported into the target
 * folder; a batch holding a refused type warns and imports nothing, and one with a clashing name
 * imports nothing silently. Drag events are raised directly on the tree at the screen position of
 * the target node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static KnowledgeFileManager.Tests.TestSupport;

namespace KnowledgeFileManager.Tests
{
    public class FileActionTests
    {
        /// <summary>
        /// Aims two pixels inside the folder node's bounds, converted to screen coordinates because
        /// DragEventArgs carries screen positions. It raises DragEnter so the tree's handler can
        /// set Effect, and returns the same arguments for the caller to read or drop.
        /// </summary>
        private static DragEventArgs DropOn( FormList form, string folder, IDataObject data )
        {
            TreeView tree = Find<TreeView>( form, "treeFolder" );
            TreeNode node = Node( tree.Nodes[0], folder );
            Point at = tree.PointToScreen( new Point( node.Bounds.X + 2, node.Bounds.Y + 2 ) );
            // All effects are allowed and the current effect starts as None, so any Move seen
            // afterwards was set by the tree's handler.
            DragEventArgs e = new DragEventArgs( data, 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.None );
            Raise( tree, "OnDragEnter", e );
            return e;
        }

        private static List<string> Drop( FormList form, string folder, IDataObject data )
        {
            // DragEnter runs again before DragDrop, as in a real drag; the returned list holds the
            // messages shown meanwhile.
            return Answer( () => Raise( Find<TreeView>( form, "treeFolder" ), "OnDragDrop", DropOn( form, folder, data ) ) );
        }

        [Fact]
        public void DoubleClickOpensTheFileAndReloadsTheList()
        {
            // The desktop's opener, xdg-open, is replaced by one that records what it is given.
            string bin = Path.Combine( Path.GetTempPath(), "KnowledgeFileManager.Opener" );
            Directory.CreateDirectory( bin );
            // The script writes its first argument without a trailing newline so the recorded path
            // can be compared exactly.
            File.WriteAllText( bin + "/xdg-open", "#!/bin/sh\nprintf '%s' \"$1\" > " + bin + "/opened\n" );
            // The script must be executable to be found and run through PATH.
            System.Diagnostics.Process.Start( new System.Diagnostics.ProcessStartInfo( "chmod", "+x " + bin + "/xdg-open" ) { UseShellExecute = false } ).WaitForExit();
            // Prepending the folder makes this script come before any installed opener for the
            // rest of the test process.
            Environment.SetEnvironmentVariable( "PATH", bin + ":" + Environment.GetEnvironmentVariable( "PATH" ) );

            using ( FormList form = OpenMainWindow() )
            {
                DataGridView grid = Grid( form );
                int row = FileNames( form ).IndexOf( "plan.docx" );
                // A file created after the list was loaded shows up only if the double-click
                // reloads the folder.
                File.WriteAllText( BaseFolder + "/A/later.txt", "x" );
                // Column 0 of the plan.docx row, left button, two clicks.
                Raise( grid, "OnCellMouseDoubleClick", new DataGridViewCellMouseEventArgs( 0, row, 1, 1, new MouseEventArgs( MouseButtons.Left, 2, 1, 1, 0 ) ) );

                string opened = File.ReadAllText( bin + "/opened" );
                Assert.Equal( BaseFolder + "/A/plan.docx", opened );
                // The recorded path must name an existing file, so the opener got the full path
                // under A.
                Assert.True( File.Exists( opened ) );
                Assert.Contains( "later.txt", FileNames( form ) );
            }
        }

        /// <summary>
        /// The payload the grid's drag carries: the row under the binding manager's Current.
        /// </summary>
        private static DataObject RowData( FormList form )
        {
            DataGridView grid = Grid( form );
            // The payload is the DataRow itself, not the DataRowView around it.
            return new DataObject( ( (System.Data.DataRowView)grid.BindingContext[grid.DataSource, grid.DataMember].Current ).Row );
        }

        /// <summary>
        /// A drop from another X11 program as Mono delivers it, with FileDrop offered first.
        /// </summary>
        private static DataObject FileManagerData( params string[] files )
        {
            DataObject data = new DataObject();
            // The same file array is offered under FileDrop and both FileName formats, so the
            // handler finds the paths whichever format it reads.
            data.SetData( DataFormats.FileDrop, files );
            data.SetData( "FileName", files );
            data.SetData( "FileNameW", files );
            return data;
        }

        [Fact]
        public void DraggingRowOntoFolderMovesTheFile()
        {
            using ( FormList form = OpenMainWindow() )
            {
                // Another row is selected before, as when the user clicked it earlier. The drop
                // comes while the pressed row is being dragged.
                Grid( form ).CurrentCell = Row( form, "memo.docx" ).Cells[0];
                List<string> messages = null;
                DragDropEffects effect = DragDropEffects.None;
                SelectRow( form, "plan.docx", () =>
                {
                    // DragEnter alone is checked for a Move effect, then a fresh payload is
                    // dropped on the same folder.
                    effect = DropOn( form, "B", RowData( form ) ).Effect;
                    messages = Drop( form, "B", RowData( form ) );
                } );

                Assert.Equal( DragDropEffects.Move, effect );
                Assert.Empty( messages );
                // The moved file leaves A and its row leaves the list, while memo.docx, the
                // earlier selection, stays in A.
                Assert.True( File.Exists( BaseFolder + "/B/plan.docx" ) );
                Assert.False( File.Exists( BaseFolder + "/A/plan.docx" ) );
                Assert.DoesNotContain( "plan.docx", FileNames( form ) );
                Assert.True( File.Exists( BaseFolder + "/A/memo.docx" ) );
            }
        }

        [Fact]
        public void MoveOntoExistingNameWarnsAndMovesNothing()
        {
            using ( FormList form = OpenMainWindow() )
            {
                // A different file with the same name in B makes the move collide.
                File.WriteAllText( BaseFolder + "/B/memo.docx", "other" );
                SelectRow( form, "memo.docx" );

                // The clash warning is the only message, and both files keep their content and
                // place.
                Assert.Equal( new[] { Message( "W0009" ) }, Drop( form, "B", RowData( form ) ) );
                Assert.Equal( "other", File.ReadAllText( BaseFolder + "/B/memo.docx" ) );
                Assert.True( File.Exists( BaseFolder + "/A/memo.docx" ) );
            }
        }

        [Fact]
        public void FileManagerDropImportsFilesOfAllowedTypes()
        {
            string outside = Path.Combine( Path.GetTempPath(), "KnowledgeFileManager.Outside" );
            Directory.CreateDirectory( outside );
            File.WriteAllText( outside + "/report.txt", "report" );
            // scan.pdf is the file of a type the drop refuses.
            File.WriteAllText( outside + "/scan.pdf", "pdf" );

            using ( FormList form = OpenMainWindow() )
            {
                // A drop from outside is offered as Move, the same as a row drag.
                Assert.Equal( DragDropEffects.Move, DropOn( form, "B", FileManagerData( outside + "/report.txt" ) ).Effect );
                Assert.Empty( Drop( form, "B", FileManagerData( outside + "/report.txt" ) ) );
                Assert.Equal( "report", File.ReadAllText( BaseFolder + "/B/report.txt" ) );
                // After the import the tree selects the target folder B, and the list shows only
                // its new file.
                Assert.Equal( "B", Find<TreeView>( form, "treeFolder" ).SelectedNode.Text );
                Assert.Equal( new[] { "report.txt" }, FileNames( form ) );

                File.WriteAllText( outside + "/new.txt", "new" );
                File.WriteAllText( outside + "/notes.txt", "other notes" );
                // Mixing an allowed file with the PDF gives one warning and imports neither, so
                // new.txt is still absent after both drops.
                Assert.Equal( new[] { Message( "W0011" ) }, Drop( form, "A", FileManagerData( outside + "/new.txt", outside + "/scan.pdf" ) ) );
                // A clash with notes.txt already in A imports nothing and, unlike the PDF case,
                // shows no message; the original notes.txt keeps its text.
                Assert.Empty( Drop( form, "A", FileManagerData( outside + "/new.txt", outside + "/notes.txt" ) ) );
                Assert.Equal( "plain text", File.ReadAllText( BaseFolder + "/A/notes.txt" ) );
                Assert.False( File.Exists( BaseFolder + "/A/new.txt" ) );
                Assert.False( File.Exists( BaseFolder + "/A/scan.pdf" ) );
            }
        }
    }
}
