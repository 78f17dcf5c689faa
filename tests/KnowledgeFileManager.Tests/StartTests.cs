using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace KnowledgeFileManager.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowShowsBaseFolderTree()
        {
            Directory.CreateDirectory( "/tmp/KnowledgeFileManager.Tests/A" );
            using ( var form = new FormList() )
            {
                var tree = (TreeView)form.Controls.Find( "treeFolder", true )[0];
                Assert.Equal( "/tmp/KnowledgeFileManager.Tests", tree.Nodes[0].Text );
                Assert.Contains( "A", tree.Nodes[0].Nodes.Cast<TreeNode>().Select( n => n.Text ) );
            }
        }
    }
}
