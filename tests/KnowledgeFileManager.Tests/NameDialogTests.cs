/*
 * xUnit tests of the name dialog as used by the main window's create folder and rename buttons,
 * and of the delete confirmation. A valid name creates or renames on disk and updates the tree or
 * list. A missing selection, an invalid name or a clash gives one warning and leaves the files as
 * they were.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;
using static KnowledgeFileManager.Tests.TestSupport;

namespace KnowledgeFileManager.Tests
{
    public class NameDialogTests
    {
        /// <summary>
        /// Returns a dialog handler that types the given name and clicks OK; when seen is passed,
        /// it first stores the caption in seen[0] and the prefilled name in seen[1], so the array
        /// needs two slots.
        /// </summary>
        private static System.Action<Form> Enter( string name, string[] seen = null )
        {
            return d =>
            {
                // The cast throws if some other dialog appears, failing the test.
                FormInputName dialog = (FormInputName)d;
                if ( seen != null )
                {
                    seen[0] = d.Text;
                    seen[1] = dialog.InputName;
                }
                dialog.InputName = name;
                Find<Button>( dialog, "btnOK" ).PerformClick();
            };
        }

        [Fact]
        public void CreateFolderMakesItUnderTheSelectionAndKeepsIt()
        {
            using ( FormList form = OpenMainWindow() )
            {
                string[] seen = new string[2];
                var shown = Answer( () => Find<Button>( form, "btnCreateFolder" ).PerformClick(), dialog: Enter( "New", seen ) );

                Assert.Empty( shown );
                // The caption comes from the folder branch of ShowModal.
                Assert.Equal( Message( "I0003" ), seen[0] );
                Assert.True( Directory.Exists( BaseFolder + "/A/New" ) );
                TreeView tree = Find<TreeView>( form, "treeFolder" );
                // Creation keeps A selected and adds New as its child node.
                Assert.Equal( "A", tree.SelectedNode.Text );
                Assert.NotNull( Node( tree.SelectedNode, "New" ) );
            }
        }

        [Fact]
        public void CreateFolderWarnsWithoutSelectionOrWithInvalidName()
        {
            using ( FormList form = OpenMainWindow() )
            {
                Button create = Find<Button>( form, "btnCreateFolder" );
                // With A selected, a slash in the name gives the invalid-name warning and creates
                // no folder, not even the part before the slash.
                var shown = Answer( () => create.PerformClick(), dialog: Enter( "bad/name" ) );
                Assert.Equal( new[] { Message( "W0010" ) }, shown );
                Assert.False( Directory.Exists( BaseFolder + "/A/bad" ) );

                // With no folder selected the button warns before any dialog opens, so no dialog
                // handler is passed.
                Find<TreeView>( form, "treeFolder" ).SelectedNode = null;
                shown = Answer( () => create.PerformClick() );
                Assert.Equal( new[] { Message( "W0001" ) }, shown );
            }
        }

        [Fact]
        public void RenameOffersTheNameAndRenamesTheFile()
        {
            using ( FormList form = OpenMainWindow() )
            {
                SelectRow( form, "plan.docx" );
                string[] seen = new string[2];
                var shown = Answer( () => Find<Button>( form, "btnRename" ).PerformClick(), dialog: Enter( "plan2.docx", seen ) );

                Assert.Empty( shown );
                // The rename dialog uses the file captions and opens prefilled with the current
                // file name.
                Assert.Equal( new[] { Message( "I0005" ), "plan.docx" }, seen );
                Assert.True( File.Exists( BaseFolder + "/A/plan2.docx" ) );
                Assert.False( File.Exists( BaseFolder + "/A/plan.docx" ) );
                Assert.Contains( "plan2.docx", FileNames( form ) );
            }
        }

        [Fact]
        public void RenameWarnsWithoutRowOntoExistingOrInvalidName()
        {
            using ( FormList form = OpenMainWindow() )
            {
                Button rename = Find<Button>( form, "btnRename" );
                SelectRow( form, "plan.docx" );
                // Clearing the grid selection after picking a row leaves no row to rename.
                Grid( form ).ClearSelection();
                Assert.Equal( new[] { Message( "W0005" ) }, Answer( () => rename.PerformClick() ) );

                SelectRow( form, "plan.docx" );
                // memo.docx already exists in A, so the clash warning appears.
                Assert.Equal( new[] { Message( "W0006" ) }, Answer( () => rename.PerformClick(), dialog: Enter( "memo.docx" ) ) );

                SelectRow( form, "plan.docx" );
                Assert.Equal( new[] { Message( "W0010" ) }, Answer( () => rename.PerformClick(), dialog: Enter( "a/b.docx" ) ) );
                // After the three refusals plan.docx is still in place.
                Assert.True( File.Exists( BaseFolder + "/A/plan.docx" ) );
            }
        }

        [Fact]
        public void DeleteAsksThenRemovesTheFile()
        {
            using ( FormList form = OpenMainWindow() )
            {
                Button delete = Find<Button>( form, "btnDelete" );
                SelectRow( form, "notes.txt" );
                // Both answers show the same confirmation; No keeps the file, while Yes removes it
                // and its row.
                Assert.Equal( new[] { Message( "W0007" ) }, Answer( () => delete.PerformClick(), "No" ) );
                Assert.True( File.Exists( BaseFolder + "/A/notes.txt" ) );

                SelectRow( form, "notes.txt" );
                Assert.Equal( new[] { Message( "W0007" ) }, Answer( () => delete.PerformClick(), "Yes" ) );
                Assert.False( File.Exists( BaseFolder + "/A/notes.txt" ) );
                Assert.DoesNotContain( "notes.txt", FileNames( form ) );
            }
        }
    }
}
