/*
 * xUnit tests of the main window. They cover the folder tree and Japanese captions and font at
 * start, the language menu and the status bar size readout. Further tests check the file list
 * filled from document properties, the collapse arrow, reloading the tree from disk, the exit
 * prompt and the version box. Menu items are reached by index, so the tests rely on the menu
 * strip's order: the first menu holds language, refresh and exit entries, the second item is the
 * arrow, and the fourth menu is help.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static KnowledgeFileManager.Tests.TestSupport;

namespace KnowledgeFileManager.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartShowsTreeCaptionsAndLanguages()
        {
            using ( FormList form = OpenMainWindow() )
            {
                TreeView tree = Find<TreeView>( form, "treeFolder" );
                // The root node shows the base folder path itself; its children are sorted before
                // comparing because their order is not asserted.
                Assert.Equal( BaseFolder, tree.Nodes[0].Text );
                Assert.Equal( new[] { "A", "B" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ).OrderBy( n => n ) );
                Assert.Equal( "ナレッジファイル管理", form.Text );
                Assert.Equal( "フォルダ作成", Find<Button>( form, "btnCreateFolder" ).Text );
                Assert.Equal( "ファイル名", Grid( form ).Columns[0].HeaderText );
                Assert.Equal( "IPAGothic", Find<Button>( form, "btnCreateFolder" ).Font.Name );

                MenuStrip menu = Find<MenuStrip>( form, "menuStrip1" );
                // The language submenu is the first entry of the first menu.
                ToolStripMenuItem language = (ToolStripMenuItem)( (ToolStripMenuItem)menu.Items[0] ).DropDownItems[0];
                Assert.Equal( new[] { "日本語", "English" }, language.DropDownItems.Cast<ToolStripItem>().Select( i => i.Text ) );

                StatusStrip status = Find<StatusStrip>( form, "statusStrip1" );
                Assert.True( status.Items["statusSize"].Visible );
                // The size item joins the window's width and height with a comma, for example
                // 800,600 for an 800 by 600 window.
                Assert.Equal( form.Width + "," + form.Height, status.Items["statusSize"].Text );
            }
        }

        [Fact]
        public void SelectingFolderListsDocumentPropertiesAndLeavesOtherFilesAlone()
        {
            using ( FormList form = OpenMainWindow() )
            {
                DataGridViewRow plan = Row( form, "plan.docx" );
                // Columns 0 to 3 hold file name, title, category and limit, read from plan.docx's
                // document properties.
                Assert.Equal( new object[] { "plan.docx", "Plan", "Report", "2026/12/24" }, plan.Cells.Cast<DataGridViewCell>().Take( 4 ).Select( c => c.Value ) );
                Assert.True( Grid( form ).Columns[1].Visible );

                DataGridViewRow notes = Row( form, "notes.txt" );
                // A text file gets no title, and the cell may be either null or DBNull.
                Assert.True( notes.Cells[1].Value == null || notes.Cells[1].Value is System.DBNull );
                // Listing must leave non-Word files untouched, so notes.txt keeps its content.
                Assert.Equal( "plain text", File.ReadAllText( BaseFolder + "/A/notes.txt" ) );

                StatusStrip status = Find<StatusStrip>( form, "statusStrip1" );
                // The current folder is shown joined with a backslash, even though the base path
                // is built with slashes.
                Assert.Equal( BaseFolder + "\\A", status.Items["lblCurrentFolder"].Text );
            }
        }

        [Fact]
        public void ArrowOpensAndClosesThePane()
        {
            using ( FormList form = OpenMainWindow() )
            {
                ToolStripItem arrow = Find<MenuStrip>( form, "menuStrip1" ).Items[1];
                Button createFolder = Find<Button>( form, "btnCreateFolder" );
                // The starting height is kept to check that a second click restores it.
                int open = form.Height;

                arrow.PerformClick();
                // Closing shrinks the window to its minimum height and disables the pane's
                // buttons.
                Assert.Equal( form.MinimumSize.Height, form.Height );
                Assert.False( createFolder.Enabled );
                Assert.False( Find<Button>( form, "btnRename" ).Enabled );

                arrow.PerformClick();
                // Reopening restores the earlier height and enables the buttons again.
                Assert.Equal( open, form.Height );
                Assert.True( createFolder.Enabled );

                // A resize by the user opens the pane as well.
                arrow.PerformClick();
                form.Height = open;
                // A direct Height change is enough to set the private _nowStatus field back to
                // Open.
                Assert.Equal( "Open", Field( form, "_nowStatus" ).ToString() );
            }
        }

        [Fact]
        public void LanguageMenuAppliesCaptionsAgain()
        {
            using ( FormList form = OpenMainWindow() )
            {
                MenuStrip menu = Find<MenuStrip>( form, "menuStrip1" );
                ToolStripMenuItem language = (ToolStripMenuItem)( (ToolStripMenuItem)menu.Items[0] ).DropDownItems[0];

                // The second entry switches to English, stored as the language code eng, and every
                // caption is applied again.
                language.DropDownItems[1].PerformClick();
                Assert.Equal( "eng", form.Language );
                Assert.Equal( "Knowledge File Manager", form.Text );
                Assert.Equal( "New folder", Find<Button>( form, "btnCreateFolder" ).Text );
                Assert.Equal( "File name", Grid( form ).Columns[0].HeaderText );

                // The first entry brings the Japanese captions back.
                language.DropDownItems[0].PerformClick();
                Assert.Equal( "フォルダ作成", Find<Button>( form, "btnCreateFolder" ).Text );
            }
        }

        [Fact]
        public void RefreshReadsTheTreeFromDisk()
        {
            using ( FormList form = OpenMainWindow() )
            {
                // A new subfolder and a file at the base level are made on disk; only the refresh
                // entry should bring them into the window.
                Directory.CreateDirectory( BaseFolder + "/B/Outside" );
                File.WriteAllText( BaseFolder + "/top.txt", "top" );
                ToolStripMenuItem menu = (ToolStripMenuItem)Find<MenuStrip>( form, "menuStrip1" ).Items[0];
                // Refresh is the second entry of the first menu.
                menu.DropDownItems[1].PerformClick();

                TreeView tree = Find<TreeView>( form, "treeFolder" );
                Assert.NotNull( Node( Node( tree.Nodes[0], "B" ), "Outside" ) );

                // The list follows the selection back to the base folder, and a row's action
                // finds its file there.
                Assert.Equal( new[] { "top.txt" }, FileNames( form ) );
                // Deleting top.txt with a Yes answer proves the row's path is resolved against the
                // base folder, not the folder A selected before.
                SelectRow( form, "top.txt" );
                Answer( () => Find<Button>( form, "btnDelete" ).PerformClick(), "Yes" );
                Assert.False( File.Exists( BaseFolder + "/top.txt" ) );
            }
        }

        [Fact]
        public void ExitAsksFirst()
        {
            using ( FormList form = OpenMainWindow() )
            {
                ToolStripMenuItem menu = (ToolStripMenuItem)Find<MenuStrip>( form, "menuStrip1" ).Items[0];
                // Exit is the fourth entry of the first menu; answering No keeps the window open,
                // and the exit question is the only message.
                var shown = Answer( () => menu.DropDownItems[3].PerformClick(), "No" );

                Assert.Equal( new[] { Message( "I0002" ) }, shown );
                Assert.True( form.Visible );
            }
        }

        [Fact]
        public void VersionShowsNameAndVersionOfTheProgram()
        {
            using ( FormList form = OpenMainWindow() )
            {
                string[] texts = null;
                // Help is the fourth menu; its first entry opens the version box, whose label
                // texts are collected before it is closed.
                ToolStripMenuItem help = (ToolStripMenuItem)Find<MenuStrip>( form, "menuStrip1" ).Items[3];
                Answer( () => help.DropDownItems[0].PerformClick(), dialog: d =>
                {
                    texts = d.Controls.OfType<Label>().Select( l => l.Text ).ToArray();
                    d.Close();
                } );

                // The product attribute must read KnowledgeFileManager, and the version line must
                // match the assembly version of the main program.
                Assert.Equal( new[] { "KnowledgeFileManager", "Version " + typeof( FormList ).Assembly.GetName().Version }, texts );
            }
        }
    }
}
