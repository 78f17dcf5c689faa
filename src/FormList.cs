/*
 * Shows a folder tree rooted at a configured base folder beside a grid of the selected folder's
 * files, filling title, category, work limit and creation date from Word package properties.
 * Selecting a tree node calls CreateFileList, and the create-folder, new-document, rename and
 * delete actions each rebuild the tree or the grid afterwards. Dragging a grid row onto a tree
 * node moves that file, and files dragged in from outside are copied when EXTERNAL_IMPORT allows
 * it and their extensions are listed. The form switches between a collapsed size and an expanded
 * size; _nowStatus, _buttonResize and defaultSize are shared by PaneOpenClose and
 * FormList_SizeChanged to track which one is showing. Paths are built by joining tree node
 * FullPath values with '\', which works because the root node's text is the whole base path.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.CustomProperties;
using DocumentFormat.OpenXml.Packaging;
using KnowledgeFileManager.data;
using KnowledgeFileManager.Properties;
using DataSet = KnowledgeFileManager.data.DataSet;

namespace KnowledgeFileManager
{
    public class FormList : FormBase
    {
        private bool initialized;
        /// <summary>
        /// Set on a column header click and cleared by the grid's Sorted event; the header
        /// double-click handler returns early while it is set.
        /// </summary>
        private bool sorting;
        private string _defaultPath;
        /// <summary>
        /// True while the code itself is resizing the form. FormList_SizeChanged then skips its own
        /// Open/Close detection and resets the flag to false.
        /// </summary>
        private bool _buttonResize = false;
        /// <summary>
        /// Size of the collapsed form. FormList_SizeChanged compares the form height against it to
        /// tell whether the user left the pane open or closed.
        /// </summary>
        private Size defaultSize = new Size();
        /// <summary>
        /// Whether the lower pane is currently expanded. Both toggle handlers flip it through
        /// PaneOpenClose.
        /// </summary>
        private PaneStatus _nowStatus;
        private enum PaneStatus
        {
            Open, Close
        }

        private IContainer components;
        private StatusStrip statusStrip1;
        private MenuStrip menuStrip1;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem languageToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem exitToolStripMenuItem;
        private Button btnDelete;
        private Button btnRename;
        private Button btnNewDocument;
        private Button btnCreateFolder;
        private TreeView treeFolder;
        private DataGridView gridFiles;
        private BindingSource fileListBindingSource;
        private DataSet dataSet;
        private BindingSource dataSetBindingSource;
        private TableLayoutPanel tableLayoutPanel1;
        private ToolStripStatusLabel lblCurrentFolder;
        private DataGridViewTextBoxColumn filenameDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn titleDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn categoryDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn limitDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn createdate;
        private DataGridViewTextBoxColumn pathname;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripStatusLabel statusSize;
        private ToolStripMenuItem RefreshToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem3;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem subMenu_version;

        public string DefaultPath
        {
            get { return _defaultPath; }
            set { _defaultPath = value; }
        }

        /// <summary>
        /// Layout is suspended while the designer controls are built and the configuration is
        /// applied. The finally block always resumes layout and toggles the pane once.
        /// </summary>
        public FormList()
        {
            SuspendLayout();
            InitializeComponent();

            try
            {
                // Language is set before InitializeForm(this), so the base form can apply text for
                // the configured language.
                Language = ConfigurationSettings.AppSettings.Get("DEFAULT_LANGUAGE");
                InitializeForm( this );
                InitializeForm();
            }
            catch ( Exception ex )
            {
                // On any setup failure the message is shown and an exit is requested, but the
                // finally block below still runs.
                MessageBox.Show( ex.Message, "Application Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                Application.Exit();
            }
            finally
            {
                ResumeLayout( true );
                // After a normal InitializeForm the pane is Close, so this single toggle opens it.
                // The form therefore starts expanded, with the root node selected and its files
                // listed.
                toolStripMenuItem2_Click( new object(), new EventArgs() );
                Update();
            }
        }

        /// <summary>
        /// Applies settings to the form in a fixed order. DefaultPath must be settled before
        /// InitNode, because the root node's text and name are that path. The collapsed size must
        /// be recorded last, after PaneOpenClose(Close) has resized the form.
        /// </summary>
        private void InitializeForm()
        {
            XmlDocument xmlSettingData = GetSetting();
            XmlNodeList currentLanguage = xmlSettingData.SelectNodes("/setting/language");
            
            // Each child of the first /setting/language node becomes one Language menu item,
            // labelled by its text attribute. If the settings have no such node, the loop throws
            // and the constructor's handler reports the error.
            foreach (XmlNode lang in currentLanguage.Item(0) )
            {
                //　言語セットのメニューを設定する。
                ToolStripItem toolStripItem = languageToolStripMenuItem.DropDownItems.Add( lang.Attributes["text"].Value );
                toolStripItem.Click += new EventHandler( LanguageSelectEvent );
            }

            // Only the exact lowercase value "on" shows the width,height label in the status bar.
            this.statusSize.Visible = ConfigurationSettings.AppSettings["STATUS_SIZE"].Equals("on");
            
            int treeFontSize = cInt( ConfigurationSettings.AppSettings.Get( "TREE_FONT_SIZE" ) );
            // Only the size changes: the tree keeps its font family and style. The configured
            // integer is converted to the float size that Font requires.
            treeFolder.Font = new Font( treeFolder.Font.FontFamily.Name, cFloat(treeFontSize), treeFolder.Font.Style );
            
            treeFolder.ItemHeight = cInt( ConfigurationSettings.AppSettings.Get( "TREE_ITEM_HEIGHT" ) );

            DefaultPath = ConfigurationSettings.AppSettings.Get("DEFAULT_BASE_FOLDER");
            // If the configured base folder is missing, the folder that holds the executable is
            // used instead.
            if ( !Directory.Exists( DefaultPath ) )
            {
                DefaultPath = Path.GetDirectoryName( MyPath() );
            }

            InitNode();
            treeFolder.ExpandAll();
            
            lblCurrentFolder.Text = DefaultPath;
            // Columns 0 and 1 (filename, title) share the spare width. Columns 2 and 3 (category,
            // limit) size to their contents, and createdate and pathname keep their designer
            // widths.
            gridFiles.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridFiles.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridFiles.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            gridFiles.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;

            int listFontSize = cInt( ConfigurationSettings.AppSettings.Get( "LIST_FONT_SIZE" ) );
            gridFiles.Font = new Font( gridFiles.Font.FontFamily.Name, cFloat(listFontSize), gridFiles.Font.Style );

            gridFiles.RowTemplate.Height = cInt( ConfigurationSettings.AppSettings.Get( "LIST_ROW_HEIGHT" ) );
            
            // At this point only New Document is usable. PaneOpenClose and a click on a grid row
            // enable the other buttons later.
            btnCreateFolder.Enabled = false;
            btnNewDocument.Enabled = true;
            btnRename.Enabled = false;
            btnDelete.Enabled = false;

            // MINIMUM_SIZE is read as "width,height", with width first.
            string[] minSize = ConfigurationSettings.AppSettings["MINIMUM_SIZE"].Split(',');
            this.MinimumSize = new Size( cInt(minSize[0]), cInt(minSize[1]));

            // Set before the programmatic resize so FormList_SizeChanged leaves _nowStatus and the
            // buttons alone. PaneOpenClose then sets them itself.
            _buttonResize = true;
            // The collapsed size starts as MinimumSize, since Mono does not clamp Height and
            // Width to it as Windows does.
            defaultSize = MinimumSize;
            PaneOpenClose( PaneStatus.Close );

            minSize = ConfigurationSettings.AppSettings["DEFAULT_SIZE"].Split(',');
            // The size the form took in the Close call above is recorded here as the collapsed
            // size. For example, with MINIMUM_SIZE "400,200" the collapsed form is 400x200.
            defaultSize.Width = this.Width;
            defaultSize.Height = this.Height;
        }

        /// <summary>
        /// Open sets the height to the sum of the title bar, the frame and all docked parts,
        /// keeping the current width. Close shrinks the form back to defaultSize. Each branch sets
        /// _nowStatus, the toggle icon and the enabled buttons to match the state it selects.
        /// </summary>
        private void PaneOpenClose( PaneStatus status )
        {
            int now = this.Width;
            int titleBarHeight = SystemInformation.CaptionHeight;
            Size borderSize = SystemInformation.FrameBorderSize;

            if ( status == PaneStatus.Open )
            {
                // For example, caption 23, frame border 4, menu 26, panels 44 and 341, splitter 4
                // and status bar 27 give 23 + 8 + 26 + 44 + 341 + 4 + 27 = 473.
                int newHeight = titleBarHeight + borderSize.Height*2 + menuStrip1.Height + splitContainer1.Panel1.Height + splitContainer1.Panel2.Height + splitContainer1.SplitterWidth + statusStrip1.Height;
                Height = newHeight;
                // The width read on entry is assigned back, so opening the pane changes only the
                // height.
                Width = now;
                toolStripMenuItem2.Image = Resources.FillUpHS;
                _nowStatus = PaneStatus.Open;

                if ( treeFolder.SelectedNode == null )
                {
                    // The search covers only top-level nodes, where InitNode has put the root
                    // under the name DefaultPath. Setting SelectedNode raises AfterSelect, which
                    // fills the grid and the label.
                    treeFolder.SelectedNode = treeFolder.Nodes.Find( DefaultPath, false )[0];
                }
                btnCreateFolder.Enabled = true;
                // Rename and Delete are enabled only when a grid row is already selected.
                if ( gridFiles.SelectedRows.Count > 0 )
                {
                    btnRename.Enabled = true;
                    btnDelete.Enabled = true;
                }
            }
            else
            {
                _nowStatus = PaneStatus.Close;
                toolStripMenuItem2.Image = Resources.FillDownHS;
                Height = defaultSize.Height;
                Width = defaultSize.Width;
                btnCreateFolder.Enabled = false;
                btnRename.Enabled = false;
                btnDelete.Enabled = false;
            }
        }
        
        /// <summary>
        /// Rebuilds the whole tree from disk. Clearing the nodes drops any selection, so callers
        /// that need a selection set it again afterwards. The root's Text and Name are both
        /// DefaultPath, so every node's FullPath starts with the base path, and Nodes.Find can
        /// locate the root.
        /// </summary>
        private void InitNode()
        {
            TreeNode rootNode = new TreeNode();
            rootNode.Text = DefaultPath;
            rootNode.Name = DefaultPath;
            treeFolder.Nodes.Clear();
            treeFolder.Nodes.Add(rootNode);
            
            CreateNode( rootNode, DefaultPath );
            rootNode.ExpandAll();

            gridFiles.ClearSelection();
        }

        /// <summary>
        /// Walks the folders depth-first, keying each child node by its full path and labelling it
        /// with the folder name. Each call has its own try, so a folder that cannot be listed shows
        /// an error and loses only its own subtree, while its siblings are still added.
        /// </summary>
        private void CreateNode( TreeNode parentNode, string currentPath )
        {
            DirectoryInfo currentFolder = new DirectoryInfo(currentPath);
            
            try
            {
                foreach ( DirectoryInfo subFolder in currentFolder.GetDirectories() )
                {
                    TreeNode myNode = parentNode.Nodes.Add(subFolder.FullName, subFolder.Name);
                    CreateNode( myNode, subFolder.FullName );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message + " in CreateNode()", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
        }

        /// <summary>
        /// New documents go into the selected folder, or into the base folder when no node is
        /// selected. The list is refreshed only when the editor closes with a result other than
        /// Cancel.
        /// </summary>
        private void btnNewDocument_Click( object sender, EventArgs e )
        {
            string newDocumentPath;

            if ( treeFolder.SelectedNode == null )
            {
                newDocumentPath = DefaultPath;
            }
            else
            {
                newDocumentPath = GetFullPath( treeFolder.SelectedNode );
            }

            using ( FormEditor formEditor = new FormEditor( this, newDocumentPath ) )
            {
                if (formEditor.ShowDialog() != DialogResult.Cancel )
                {
                    CreateFileList( newDocumentPath );
                }
            }
        }

        /// <summary>
        /// The result depends on the root's text being the base path. For example, root "C:\kb"
        /// with child "docs" gives "C:\kb\docs".
        /// </summary>
        private string GetFullPath( TreeNode currentNode )
        {
            return currentNode.FullPath;
        }

        /// <summary>
        /// This also runs whenever code sets SelectedNode, so PaneOpenClose, SelectNode and Refresh
        /// refresh the grid and the label through it.
        /// </summary>
        private void treeFolder_AfterSelect( object sender, TreeViewEventArgs e )
        {
            string pathname = GetFullPath( e.Node );
            CreateFileList( pathname );

            lblCurrentFolder.Text = pathname;
        }

        /// <summary>
        /// Builds a fresh table on every call and binds a sorted DataView over it, replacing the
        /// grid's DataSource. A file that is not a readable Word package still gets a row, with
        /// only its filename and pathname filled.
        /// </summary>
        private void CreateFileList( string pathname )
        {
            data.DataSet.FileListDataTable tblData = new data.DataSet.FileListDataTable();
            tblData.Rows.Clear();

            // If listing fails partway, the rows already added are still bound below, because
            // binding happens after the try block.
            try
            {
                string[] fileEntries = Directory.GetFiles( pathname, "*.*", SearchOption.TopDirectoryOnly );
                foreach ( string pathdata in fileEntries )
                {
                    DataSet.FileListRow row = tblData.NewFileListRow();
                    row["filename"] = Path.GetFileName( pathdata );
                    row["pathname"] = pathdata;

                    DocumentProperties documentProperties = GetDocumentProperties( pathdata );
                    if ( !documentProperties.Failed )
                    {
                        row["title"] = documentProperties.Title;
                        row["category"] = documentProperties.Category;
                        row["author"] = documentProperties.Author;
                        row["limit"] = documentProperties.Limit;
                        row["createdate"] = documentProperties.CreateDate;
                    }
                    
                    tblData.AddFileListRow( row );
                }
            }
            catch ( Exception ex )
            {
                MessageBox.Show( ex.Message+ " in CreateFileList()", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                // Every refresh leaves the grid with no selection, so Rename and Delete stay
                // disabled until a row is clicked again.
                gridFiles.ClearSelection();
                btnRename.Enabled = false;
                btnDelete.Enabled = false;
            }

            var sortBy = new DataView( tblData );
            // Newest creation date comes first, and equal dates are ordered by work limit. Dates
            // are written as yyyy/MM/dd, so a text comparison follows date order.
            sortBy.Sort = "createdate DESC, limit ASC";
            gridFiles.DataSource = sortBy;
            // With no current cell, no row looks selected after the rebind.
            gridFiles.CurrentCell = null;
        }

        /// <summary>
        /// Title, category and author come from the package core properties, the author being the
        /// Creator field. The creation date comes from the file system, not from the document. The
        /// limit comes from the custom property WorkLimit. Any exception clears the result and
        /// marks it Failed, which tells CreateFileList to leave those columns empty.
        /// </summary>
        private DocumentProperties GetDocumentProperties( string pathname )
        {
            DocumentProperties result = new DocumentProperties();

            try
            {
                // The package is opened read-only: opened for writing, a file that is not a Word
                // package is overwritten with an empty package under Mono. A file that is locked,
                // or that is not a Word package, throws and is reported as Failed.
                using ( WordprocessingDocument doc = WordprocessingDocument.Open( pathname, false ) )
                {
                    result.Title = cStr( doc.PackageProperties.Title );
                    result.Category = cStr( doc.PackageProperties.Category );
                    result.Author = cStr( doc.PackageProperties.Creator );
                    result.CreateDate = File.GetCreationTime( pathname ).ToString( "yyyy/MM/dd" );

                    CustomFilePropertiesPart customPropertiesPart = doc.CustomFilePropertiesPart;
                    if ( customPropertiesPart != null )
                    {
                        DocumentFormat.OpenXml.CustomProperties.Properties properties = customPropertiesPart.Properties;
                        if ( properties != null )
                        {
                            foreach( CustomDocumentProperty property in properties )
                            {
                                // Only WorkLimit is read and other custom properties are ignored.
                                // If the name appears more than once, the last value wins.
                                switch( property.Name.Value )
                                {
                                case "WorkLimit":
                                    // null になる可能性もあり。
                                    result.Limit = cStr( property.InnerText );
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch ( Exception )
            {
                result.Clear();
                result.Failed = true;
            }

            return result;
        }

        /// <summary>
        /// Needs a selected node, otherwise warning W0001 is shown. The new folder is created under
        /// that node's path, and the tree is then rebuilt.
        /// </summary>
        private void btnCreateFolder_Click( object sender, EventArgs e )
        {
            if ( treeFolder.SelectedNode == null )
            {
                MessageBox.Show( GetMessage( "W0001" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            string currentPath = GetFullPath( treeFolder.SelectedNode );
            // The same path is kept separately so the selection can be found again after InitNode
            // has replaced every node.
            string selectPath = treeFolder.SelectedNode.FullPath;

            using ( FormInputName formInputName = new FormInputName( this ) )
            {
                if ( formInputName.ShowModal( FormInputName.DialogType.InputFolderName) == DialogResult.OK )
                {
                    if ( InvalidFilename( formInputName.InputName ) )
                    {
                        MessageBox.Show( GetMessage( "W0010" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }

                    // The folder is joined with '\', the same separator that TreeView.FullPath
                    // uses.
                    string newFolder = currentPath + "\\" + formInputName.InputName;

                    if ( Path.GetDirectoryName( newFolder ) == newFolder )
                    {
                        MessageBox.Show( GetMessage( "W0003" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }

                    try
                    {
                        Directory.CreateDirectory( newFolder );
                        // InitNode clears the tree, so the stored path is selected again. That
                        // raises AfterSelect and refreshes the grid for the parent folder.
                        InitNode();
                        treeFolder.ExpandAll();
                        // 指定パスを選択状態にする
                        SelectNode( treeFolder.Nodes[0], selectPath );
                        lblCurrentFolder.Text = selectPath;
                    }
                    catch ( UnauthorizedAccessException )
                    {
                        MessageBox.Show( GetMessage( "W0004" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                    catch ( Exception ex )
                    {
                        MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search comparing FullPath with exact string equality. Descent stops at a
        /// match, but sibling subtrees are still walked. When nothing matches, the selection stays
        /// as it was.
        /// </summary>
        private void SelectNode( TreeNode searchNode, string selectedNodeFullPath )
        {
            if ( searchNode.FullPath == selectedNodeFullPath )
            {
                treeFolder.SelectedNode = searchNode;
                return;
            }
            else
            {
                foreach ( TreeNode childNode in searchNode.Nodes )
                {
                    SelectNode( childNode, selectedNodeFullPath );
                }
            }
        }

        /// <summary>
        /// The source file name comes from grid column 0 (filename) joined to the selected folder.
        /// The dialog opens with the current name. An existing target shows W0006 and nothing is
        /// moved.
        /// </summary>
        private void btnRename_Click( object sender, EventArgs e )
        {
            if ( gridFiles.SelectedRows.Count == 0 )
            {
                MessageBox.Show( GetMessage( "W0005" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            string parentPath = treeFolder.SelectedNode.FullPath;
            string sourcePath = parentPath + "\\" + cStr( gridFiles.SelectedRows[0].Cells[0].Value );

            using ( FormInputName formInputName = new FormInputName( this ) )
            {
                formInputName.InputName = Path.GetFileName( sourcePath );

                if ( formInputName.ShowModal( FormInputName.DialogType.InputFileName ) == DialogResult.OK )
                {
                    if ( InvalidFilename( formInputName.InputName ) )
                    {
                        MessageBox.Show( GetMessage( "W0010" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }

                    string destPath = treeFolder.SelectedNode.FullPath + "\\" + formInputName.InputName;

                    if ( File.Exists( destPath ) )
                    {
                        MessageBox.Show( GetMessage( "W0006" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }

                    try
                    {
                        File.Move( sourcePath, destPath );
                        // Only the file list is rebuilt, since a rename inside a folder leaves the
                        // tree unchanged.
                        CreateFileList( GetFullPath( treeFolder.SelectedNode ) );
                    }
                    catch ( UnauthorizedAccessException )
                    {
                        MessageBox.Show( GetMessage( "W0004" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                    catch ( Exception ex )
                    {
                        MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the file of the first selected row after a Yes to W0007. The list is then
        /// rebuilt for the folder that held it, which is the selected folder.
        /// </summary>
        private void btnDelete_Click( object sender, EventArgs e )
        {
            if ( gridFiles.SelectedRows.Count == 0 )
            {
                MessageBox.Show( GetMessage("W0005"), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                return;
            }

            if ( MessageBox.Show( GetMessage( "W0007" ), "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
            {
                string deletePath = treeFolder.SelectedNode.FullPath + "\\" + cStr( gridFiles.SelectedRows[0].Cells[0].Value );
                try
                {
                    File.Delete( deletePath );
                    CreateFileList( Path.GetDirectoryName( deletePath ) );
                    btnRename.Enabled = false;
                    btnDelete.Enabled = false;
                }
                catch ( UnauthorizedAccessException )
                {
                    MessageBox.Show( GetMessage( "W0004" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                }
                catch ( Exception ex )
                {
                    MessageBox.Show( ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }

        /// <summary>
        /// Looks up the language element whose text matches the clicked menu item, stores its key
        /// in Language and reapplies the form text through InitializeForm(this). When nothing
        /// matches, the click does nothing.
        /// </summary>
        private void LanguageSelectEvent( object sender, EventArgs e )
        {
            ToolStripItem item = (ToolStripItem)sender;
            XmlDocument xmlSettingData = GetSetting();
            XmlNodeList lang = xmlSettingData.SelectNodes("/setting/language/add[@text='" + item.Text + "']");
            if ( lang.Count > 0 )
            {
                string key = lang.Item(0).Attributes["key"].Value;
                Language = key;
                InitializeForm(this);
            }
        }

        /// <summary>
        /// Opens the double-clicked file with its associated program and waits for that process to
        /// exit before reloading the list, so edits to its properties show up. The form does not
        /// respond while it waits.
        /// </summary>
        private void gridFiles_CellMouseDoubleClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            if ( e.Button != MouseButtons.Left )
            {
                return;
            }

            // ヘッダ行はの処理は行わない。
            if ( e.RowIndex < 0 )
            {
                return;
            }

            string pathname = GetFullPath( treeFolder.SelectedNode ) + "\\" + cStr( gridFiles[0, e.RowIndex].Value );
            // Process.Start opens the file with its associated program. It returns null when an
            // already running instance takes the file, and then no refresh is done. The opening
            // program gets the path with this system's separator, since the tree joins with '\'.
            // Mono's shell execute does not hand a document on, so on Unix xdg-open is started.
            pathname = pathname.Replace( '\\', Path.DirectorySeparatorChar );
            Process p = Environment.OSVersion.Platform == PlatformID.Unix ? Process.Start( "xdg-open", "\"" + pathname + "\"" ) : Process.Start( pathname );
            if ( p == null )
            {
                return;
            }

            // ファイルを閉じるのを待つ。
            p.WaitForExit();
            CreateFileList( treeFolder.SelectedNode.FullPath );
        }

        /// <summary>
        /// A single left click on a data row enables Rename and Delete, makes the pressed row
        /// current and starts a drag. DoDragDrop does not return until the drop finishes or is
        /// cancelled. Clicks on the header row return early and leave header clicks to the grid.
        /// </summary>
        private void gridFiles_MouseDown( object sender, MouseEventArgs e )
        {
            if ( e.Button == MouseButtons.Left && e.Clicks == 1 )
            {
                DataGridView dgv = (DataGridView)sender;

                // 左クリックしたセルを特定する。
                DataGridView.HitTestInfo hit = dgv.HitTest( e.X, e.Y );
                if ( hit.RowIndex < 0 )
                {
                    return;
                }

                btnRename.Enabled = true;
                btnDelete.Enabled = true;

                // The grid raises MouseDown before it selects the pressed row, so the pressed row
                // is made current here; the drop reads the selected row.
                dgv.CurrentCell = dgv[hit.ColumnIndex, hit.RowIndex];

                // The grid is bound to a DataView, so Current is a DataRowView. Its Row is the
                // typed FileListRow that gets dragged.
                BindingManagerBase manager = dgv.BindingContext[dgv.DataSource, dgv.DataMember];
                DataRowView drw = (DataRowView)manager.Current;
                DataRow dtr = drw.Row;
                // A DataObject built from a plain object takes the type's full name as its format.
                // For the nested typed row that name is
                // "KnowledgeFileManager.data.DataSet+FileListRow", which the tree handlers test
                // for.
                dgv.DoDragDrop(dtr, DragDropEffects.All);
            }
        }
        
        /// <summary>
        /// Only the first format offered by the drag is inspected. Rows dragged from the grid are
        /// always accepted as a move. Outside sources are checked only when EXTERNAL_IMPORT,
        /// upper-cased, equals "OK", so "ok" is accepted too.
        /// </summary>
        private void treeFolder_DragEnter( object sender, DragEventArgs e )
        {
            if ( e.Data.GetFormats(true)[0] == "KnowledgeFileManager.data.DataSet+FileListRow" )
            {
                e.Effect = DragDropEffects.Move;
                return;
            }

            // 外部フォルダからのインポート
            string externalImport = ConfigurationSettings.AppSettings["EXTERNAL_IMPORT"];
            if ( externalImport.ToUpper() == "OK" )
            {
                // Explorer drags offer this shell format first, and X11 drops under Mono offer
                // FileDrop first. Any other external source gets no drop effect.
                if ( e.Data.GetFormats(true)[0] == "Shell IDList Array" || e.Data.GetFormats(true)[0] == DataFormats.FileDrop )
                {
                    e.Effect = DragDropEffects.Move;
                    return;
                }

                e.Effect = DragDropEffects.None;
                return;
            }

            e.Effect = DragDropEffects.None;
        }
        

        /// <summary>
        /// Handles both kinds of drop that DragEnter accepted. The finally block resets Effect to
        /// None on every path.
        /// </summary>
        private void treeFolder_DragDrop( object sender, DragEventArgs e )
        {
            try
            {
                if ( e.Effect != DragDropEffects.Move )
                {
                    return;
                }

                if ( e.Data.GetFormats(true)[0] == "KnowledgeFileManager.data.DataSet+FileListRow" )
                {
                    // Drop先のTreeNode情報
                    TreeNode dropTargetNode = treeFolder.GetNodeAt( treeFolder.PointToClient( new Point( e.X, e.Y ) ) );
                    if ( dropTargetNode == null )
                    {
                        return;
                    }

                    // Drag もとの情報
                    int HitRow = gridFiles.SelectedCells[0].RowIndex;
                    string filename = cStr( gridFiles["pathname", HitRow].Value );

                    // 移動先
                    string destFilename = GetFullPath( dropTargetNode ) + "\\" + Path.GetFileName( filename );
                    if ( File.Exists( destFilename ) )
                    {
                        MessageBox.Show( GetMessage( "W0009" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                        return;
                    }

                    File.Move( filename, destFilename );
                    // The grid keeps showing the source folder, now without the moved file.
                    CreateFileList( Path.GetDirectoryName( filename ) );
                    btnRename.Enabled = false;
                    btnDelete.Enabled = false;
                }
                else if ( e.Data.GetFormats( true )[0] == "Shell IDList Array" || e.Data.GetFormats( true )[0] == DataFormats.FileDrop )
                {
                    // Drop先のTreeNode情報
                    TreeNode dropTargetNode = treeFolder.GetNodeAt( treeFolder.PointToClient( new Point( e.X, e.Y ) ) );
                    if ( dropTargetNode == null )
                    {
                        return;
                    }

                    // Every entry is checked before anything is copied. A folder entry or a name
                    // already present in the target ends the whole drop silently, and an unlisted
                    // extension shows W0011 and also ends it.
                    string[] fileEntries = (string[])e.Data.GetData( DataFormats.FileDrop );

                    // DROP対象拡張子を調べる
                    ArrayList ar = new ArrayList();
                    ar.AddRange( ConfigurationSettings.AppSettings["DROP_TARGET_EXT"].Split(',') );
                    foreach ( string filename in fileEntries )
                    {
                        if ( !File.Exists( filename ) )
                        {
                            return;
                        }

                        // The extension is lowercased and its dot removed before the lookup. For
                        // example, "Report.DOCX" gives "docx", which must appear exactly in
                        // DROP_TARGET_EXT, such as "doc,docx", because the split entries are not
                        // trimmed.
                        string ext = Path.GetExtension( filename ).ToLower();
                        if ( ext.Length > 1 )
                        {
                            ext = ext.Substring( 1 );
                        }

                        if ( !ar.Contains( ext ) )
                        {
                            MessageBox.Show( GetMessage( "W0011" ), "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                            return;
                        }

                        // 重複
                        string destFilename = GetFullPath( dropTargetNode ) + "\\" + Path.GetFileName( filename );
                        if ( File.Exists( destFilename ) )
                        {
                            return;
                        }
                    }
                    // OK
                    foreach ( string filename in fileEntries )
                    {
                        string destFilename = GetFullPath( dropTargetNode ) + "\\" + Path.GetFileName( filename );
                        // Outside files are copied, not moved, so the originals stay where they
                        // were.
                        File.Copy( filename, destFilename );
                    }

                    btnRename.Enabled = false;
                    btnDelete.Enabled = false;
                    treeFolder.SelectedNode = dropTargetNode;
                    // Setting SelectedNode raises AfterSelect only when the node changes. The
                    // explicit call refreshes the list even when the target was already selected.
                    treeFolder_AfterSelect( sender, new TreeViewEventArgs( dropTargetNode ) );
                }
            }
            finally
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Sets _buttonResize first so the size change caused by PaneOpenClose is not read again as
        /// a user resize.
        /// </summary>
        private void btnPaneOpener_Click( object sender, EventArgs e )
        {
            _buttonResize = true;
            
            if ( _nowStatus == PaneStatus.Close )
            {
                PaneOpenClose( PaneStatus.Open );
            }
            else 
            {
                PaneOpenClose(PaneStatus.Close );
            }
        }

        private void exitToolStripMenuItem_Click( object sender, EventArgs e )
        {
            if ( MessageBox.Show( GetMessage( "I0002" ), "QUIT", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
            {
                Application.Exit();
            }
        }

        /// <summary>
        /// Running it from the constructor flips the pane that InitializeForm left closed into the
        /// open state.
        /// </summary>
        private void toolStripMenuItem2_Click( object sender, EventArgs e )
        {
            // This works the same way as btnPaneOpener_Click and is also called once from the
            // constructor.
            _buttonResize = true;
            
            if ( _nowStatus == PaneStatus.Close )
            {
                PaneOpenClose( PaneStatus.Open );
            }
            else
            {
                PaneOpenClose(PaneStatus.Close );
            }
        }

        /// <summary>
        /// For user resizes, any height other than the collapsed height counts as Open, so a
        /// collapsed height of 200 dragged to 201 opens the pane. The flag is cleared after each
        /// event. In the Close branch, the later width change can raise a second event with the
        /// flag cleared, but the height already equals the collapsed height, so the same Close
        /// state results.
        /// </summary>
        private void FormList_SizeChanged( object sender, EventArgs e )
        {
            if ( !_buttonResize )
            {
                if ( Height != defaultSize.Height )
                {
                    _nowStatus = PaneStatus.Open;
                    if ( treeFolder.SelectedNode == null )
                    {
                        // Same root lookup as in PaneOpenClose.
                        treeFolder.SelectedNode = treeFolder.Nodes.Find( DefaultPath, false )[0];
                    }
                    btnCreateFolder.Enabled = true;
                }
                else
                {
                    _nowStatus = PaneStatus.Close;
                    btnCreateFolder.Enabled = false;
                    btnRename.Enabled = false;
                    btnDelete.Enabled = false;
                }
            }

            _buttonResize = false;
            if ( statusSize.Visible )
            {
                // The text is "width,height", for example "762,473".
                statusSize.Text = Width.ToString() + "," + Height.ToString();
            }
        }

        /// <summary>
        /// Shows the first size once the form appears, before any resize event has updated the
        /// label.
        /// </summary>
        private void FormList_Shown( object sender, EventArgs e )
        {
            if ( statusSize.Visible )
            {
                statusSize.Text = Width.ToString() + "," + Height.ToString();
            }
        }

        /// <summary>
        /// Marks that a header click has started a sort. gridFiles_Sorted clears the mark.
        /// </summary>
        private void gridFiles_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            if ( sorting )
            {
                return;
            }

            sorting = true;
        }

        private void gridFiles_Sorted( object sender, EventArgs e )
        {
            sorting = false;
        }

        /// <summary>
        /// While a sort is marked the handler returns at once; otherwise it has nothing further to
        /// do.
        /// </summary>
        private void gridFiles_ColumnHeaderMouseDoubleClick( object sender, DataGridViewCellMouseEventArgs e )
        {
            if ( sorting )
            {
                return;
            }
        }

        private void RefreshToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // The tree is rebuilt from disk, so folders changed outside the tool appear here. The
            // selection, the file list and the label go back to the base folder.
            InitNode();
            treeFolder.ExpandAll();
            // InitNode left no selection, so this assignment always raises AfterSelect, and the
            // grid lists the base folder.
            treeFolder.SelectedNode = treeFolder.Nodes[0];
            lblCurrentFolder.Text = DefaultPath;
        }

        private void subMenu_version_Click( object sender, EventArgs e )
        {
            using ( FormVersion dlg = new FormVersion() )
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// components owns the two binding sources created in InitializeComponent.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the controls and wires their events with layout suspended. The grid's column
        /// order (filename, title, category, limit, createdate, pathname) is the order that
        /// InitializeForm's Columns[0..3] and the handlers reading column 0 depend on.
        /// AutoGenerateColumns is false, so only these columns appear even after CreateFileList
        /// binds its DataView.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            DataGridViewCellStyle headerCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle filenameCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle titleCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle categoryCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle limitCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle createdateCellStyle = new DataGridViewCellStyle();
            statusStrip1 = new StatusStrip();
            lblCurrentFolder = new ToolStripStatusLabel();
            statusSize = new ToolStripStatusLabel();
            menuStrip1 = new MenuStrip();
            toolStripMenuItem1 = new ToolStripMenuItem();
            languageToolStripMenuItem = new ToolStripMenuItem();
            RefreshToolStripMenuItem = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            exitToolStripMenuItem = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripMenuItem();
            helpToolStripMenuItem = new ToolStripMenuItem();
            subMenu_version = new ToolStripMenuItem();
            splitContainer1 = new SplitContainer();
            tableLayoutPanel1 = new TableLayoutPanel();
            btnCreateFolder = new Button();
            btnDelete = new Button();
            btnNewDocument = new Button();
            btnRename = new Button();
            splitContainer2 = new SplitContainer();
            treeFolder = new TreeView();
            gridFiles = new DataGridView();
            filenameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            titleDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            categoryDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            limitDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            createdate = new DataGridViewTextBoxColumn();
            pathname = new DataGridViewTextBoxColumn();
            fileListBindingSource = new BindingSource( components );
            dataSet = new DataSet();
            dataSetBindingSource = new BindingSource( components );
            statusStrip1.SuspendLayout();
            menuStrip1.SuspendLayout();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ((ISupportInitialize)gridFiles).BeginInit();
            ((ISupportInitialize)fileListBindingSource).BeginInit();
            ((ISupportInitialize)dataSet).BeginInit();
            ((ISupportInitialize)dataSetBindingSource).BeginInit();
            SuspendLayout();
            // 
            // statusStrip1
            // 
            statusStrip1.Items.AddRange( new ToolStripItem[] { lblCurrentFolder, statusSize } );
            statusStrip1.Location = new Point( 0, 415 );
            statusStrip1.Name = "statusStrip1";
            statusStrip1.Size = new Size( 762, 27 );
            statusStrip1.TabIndex = 1;
            statusStrip1.Text = "statusStrip1";
            // 
            // lblCurrentFolder
            // 
            lblCurrentFolder.BorderSides = ToolStripStatusLabelBorderSides.All;
            lblCurrentFolder.BorderStyle = Border3DStyle.Sunken;
            lblCurrentFolder.Name = "lblCurrentFolder";
            lblCurrentFolder.Size = new Size( 92, 22 );
            lblCurrentFolder.Text = "CurrentFolder";
            lblCurrentFolder.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // statusSize
            // 
            statusSize.Name = "statusSize";
            statusSize.Size = new Size( 134, 22 );
            statusSize.Text = "toolStripStatusLabel1";
            // 
            // menuStrip1
            // 
            menuStrip1.Items.AddRange( new ToolStripItem[] { toolStripMenuItem1, toolStripMenuItem2, toolStripMenuItem3, helpToolStripMenuItem } );
            menuStrip1.Location = new Point( 0, 0 );
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size( 762, 26 );
            menuStrip1.TabIndex = 5;
            menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.DropDownItems.AddRange( new ToolStripItem[] { languageToolStripMenuItem, RefreshToolStripMenuItem, toolStripSeparator1, exitToolStripMenuItem } );
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size( 71, 22 );
            toolStripMenuItem1.Text = "Menu(&M)";
            // 
            // languageToolStripMenuItem
            // 
            languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            languageToolStripMenuItem.Size = new Size( 149, 22 );
            languageToolStripMenuItem.Text = "Language(&L)";
            // 
            // RefreshToolStripMenuItem
            // 
            RefreshToolStripMenuItem.Name = "RefreshToolStripMenuItem";
            RefreshToolStripMenuItem.Size = new Size( 149, 22 );
            RefreshToolStripMenuItem.Text = "Refresh(&R)";
            RefreshToolStripMenuItem.Click += new EventHandler( RefreshToolStripMenuItem_Click );
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size( 146, 6 );
            // 
            // exitToolStripMenuItem
            // 
            exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            exitToolStripMenuItem.Size = new Size( 149, 22 );
            exitToolStripMenuItem.Text = "Exit(&X)";
            exitToolStripMenuItem.Click += new EventHandler( exitToolStripMenuItem_Click );
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Alignment = ToolStripItemAlignment.Right;
            toolStripMenuItem2.DisplayStyle = ToolStripItemDisplayStyle.Image;
            toolStripMenuItem2.Image = Resources.FillDownHS;
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size( 28, 22 );
            toolStripMenuItem2.Text = "toolStripMenuItem2";
            toolStripMenuItem2.Click += new EventHandler( toolStripMenuItem2_Click );
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size( 12, 22 );
            // 
            // helpToolStripMenuItem
            // 
            helpToolStripMenuItem.DropDownItems.AddRange( new ToolStripItem[] { subMenu_version } );
            helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            helpToolStripMenuItem.Size = new Size( 65, 22 );
            helpToolStripMenuItem.Text = "Help(&H)";
            // 
            // subMenu_version
            // 
            subMenu_version.Name = "subMenu_version";
            subMenu_version.Size = new Size( 323, 22 );
            subMenu_version.Text = "KnowledgeFileManagerのバージョン情報(&A)";
            subMenu_version.Click += new EventHandler( subMenu_version_Click );
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.Location = new Point( 0, 26 );
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add( tableLayoutPanel1 );
            splitContainer1.Panel2.Controls.Add( splitContainer2 );
            splitContainer1.Size = new Size( 762, 389 );
            splitContainer1.SplitterDistance = 44;
            splitContainer1.TabIndex = 6;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 6;
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 95F ) );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 95F ) );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 95F ) );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 95F ) );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle() );
            tableLayoutPanel1.ColumnStyles.Add( new ColumnStyle( SizeType.Absolute, 382F ) );
            tableLayoutPanel1.Controls.Add( btnCreateFolder, 0, 0 );
            tableLayoutPanel1.Controls.Add( btnDelete, 3, 0 );
            tableLayoutPanel1.Controls.Add( btnNewDocument, 1, 0 );
            tableLayoutPanel1.Controls.Add( btnRename, 2, 0 );
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point( 0, 0 );
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
            tableLayoutPanel1.Size = new Size( 762, 44 );
            tableLayoutPanel1.TabIndex = 4;
            // 
            // btnCreateFolder
            // 
            btnCreateFolder.Enabled = false;
            btnCreateFolder.ImageAlign = ContentAlignment.MiddleLeft;
            btnCreateFolder.Location = new Point( 3, 3 );
            btnCreateFolder.Name = "btnCreateFolder";
            btnCreateFolder.Size = new Size( 89, 38 );
            btnCreateFolder.TabIndex = 0;
            btnCreateFolder.Text = "button1";
            btnCreateFolder.UseVisualStyleBackColor = true;
            btnCreateFolder.Click += new EventHandler( btnCreateFolder_Click );
            // 
            // btnDelete
            // 
            btnDelete.ImageAlign = ContentAlignment.MiddleLeft;
            btnDelete.Location = new Point( 288, 3 );
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size( 89, 38 );
            btnDelete.TabIndex = 3;
            btnDelete.Text = "button4";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler( btnDelete_Click );
            // 
            // btnNewDocument
            // 
            btnNewDocument.ImageAlign = ContentAlignment.MiddleLeft;
            btnNewDocument.Location = new Point( 98, 3 );
            btnNewDocument.Name = "btnNewDocument";
            btnNewDocument.Size = new Size( 89, 38 );
            btnNewDocument.TabIndex = 1;
            btnNewDocument.Text = "button2";
            btnNewDocument.UseVisualStyleBackColor = true;
            btnNewDocument.Click += new EventHandler( btnNewDocument_Click );
            // 
            // btnRename
            // 
            btnRename.ImageAlign = ContentAlignment.MiddleLeft;
            btnRename.Location = new Point( 193, 3 );
            btnRename.Name = "btnRename";
            btnRename.Size = new Size( 89, 38 );
            btnRename.TabIndex = 2;
            btnRename.Text = "button3";
            btnRename.UseVisualStyleBackColor = true;
            btnRename.Click += new EventHandler( btnRename_Click );
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point( 0, 0 );
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Panel1.Controls.Add( treeFolder );
            splitContainer2.Panel2.Controls.Add( gridFiles );
            splitContainer2.Size = new Size( 762, 341 );
            splitContainer2.SplitterDistance = 254;
            splitContainer2.TabIndex = 0;
            // 
            // treeFolder
            // 
            treeFolder.AllowDrop = true;
            treeFolder.Dock = DockStyle.Fill;
            treeFolder.HideSelection = false;
            treeFolder.ItemHeight = 18;
            treeFolder.Location = new Point( 0, 0 );
            treeFolder.Name = "treeFolder";
            treeFolder.Size = new Size( 254, 341 );
            treeFolder.TabIndex = 0;
            treeFolder.DragDrop += new DragEventHandler( treeFolder_DragDrop );
            treeFolder.AfterSelect += new TreeViewEventHandler( treeFolder_AfterSelect );
            treeFolder.DragEnter += new DragEventHandler( treeFolder_DragEnter );
            // 
            // gridFiles
            // 
            gridFiles.AllowUserToAddRows = false;
            gridFiles.AllowUserToDeleteRows = false;
            gridFiles.AutoGenerateColumns = false;
            headerCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            headerCellStyle.BackColor = SystemColors.Control;
            headerCellStyle.Font = new Font( "MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)) );
            headerCellStyle.ForeColor = SystemColors.WindowText;
            headerCellStyle.SelectionBackColor = SystemColors.Highlight;
            headerCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridFiles.ColumnHeadersDefaultCellStyle = headerCellStyle;
            gridFiles.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            gridFiles.Columns.AddRange( new DataGridViewColumn[] { filenameDataGridViewTextBoxColumn, titleDataGridViewTextBoxColumn, categoryDataGridViewTextBoxColumn, limitDataGridViewTextBoxColumn, createdate, pathname } );
            gridFiles.DataSource = fileListBindingSource;
            gridFiles.Dock = DockStyle.Fill;
            gridFiles.Location = new Point( 0, 0 );
            gridFiles.MultiSelect = false;
            gridFiles.Name = "gridFiles";
            gridFiles.ReadOnly = true;
            gridFiles.RowHeadersVisible = false;
            gridFiles.RowTemplate.Height = 28;
            gridFiles.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            gridFiles.Size = new Size( 504, 341 );
            gridFiles.TabIndex = 0;
            gridFiles.MouseDown += new MouseEventHandler( gridFiles_MouseDown );
            gridFiles.ColumnHeaderMouseDoubleClick += new DataGridViewCellMouseEventHandler( gridFiles_ColumnHeaderMouseDoubleClick );
            gridFiles.Sorted += new EventHandler( gridFiles_Sorted );
            gridFiles.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler( gridFiles_ColumnHeaderMouseClick );
            gridFiles.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler( gridFiles_CellMouseDoubleClick );
            // 
            // filenameDataGridViewTextBoxColumn
            // 
            filenameDataGridViewTextBoxColumn.DataPropertyName = "filename";
            filenameCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            filenameDataGridViewTextBoxColumn.DefaultCellStyle = filenameCellStyle;
            filenameDataGridViewTextBoxColumn.HeaderText = "ファイル名";
            filenameDataGridViewTextBoxColumn.Name = "filenameDataGridViewTextBoxColumn";
            filenameDataGridViewTextBoxColumn.ReadOnly = true;
            filenameDataGridViewTextBoxColumn.Width = 200;
            // 
            // titleDataGridViewTextBoxColumn
            // 
            titleDataGridViewTextBoxColumn.DataPropertyName = "title";
            titleCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            titleDataGridViewTextBoxColumn.DefaultCellStyle = titleCellStyle;
            titleDataGridViewTextBoxColumn.HeaderText = "タイトル";
            titleDataGridViewTextBoxColumn.Name = "titleDataGridViewTextBoxColumn";
            titleDataGridViewTextBoxColumn.ReadOnly = true;
            titleDataGridViewTextBoxColumn.Visible = false;
            // 
            // categoryDataGridViewTextBoxColumn
            // 
            categoryDataGridViewTextBoxColumn.DataPropertyName = "category";
            categoryCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            categoryDataGridViewTextBoxColumn.DefaultCellStyle = categoryCellStyle;
            categoryDataGridViewTextBoxColumn.HeaderText = "カテゴリ";
            categoryDataGridViewTextBoxColumn.Name = "categoryDataGridViewTextBoxColumn";
            categoryDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // limitDataGridViewTextBoxColumn
            // 
            limitDataGridViewTextBoxColumn.DataPropertyName = "limit";
            limitCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            limitDataGridViewTextBoxColumn.DefaultCellStyle = limitCellStyle;
            limitDataGridViewTextBoxColumn.HeaderText = "作業期限";
            limitDataGridViewTextBoxColumn.Name = "limitDataGridViewTextBoxColumn";
            limitDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // createdate
            // 
            createdate.DataPropertyName = "createdate";
            createdateCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            createdate.DefaultCellStyle = createdateCellStyle;
            createdate.HeaderText = "作成日";
            createdate.Name = "createdate";
            createdate.ReadOnly = true;
            // 
            // pathname
            // 
            pathname.DataPropertyName = "pathname";
            pathname.HeaderText = "pathname";
            pathname.Name = "pathname";
            pathname.ReadOnly = true;
            pathname.Visible = false;
            // 
            // fileListBindingSource
            // 
            fileListBindingSource.DataMember = "FileList";
            fileListBindingSource.DataSource = dataSet;
            // 
            // dataSet
            // 
            dataSet.DataSetName = "DataSet";
            dataSet.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // dataSetBindingSource
            // 
            dataSetBindingSource.DataSource = dataSet;
            dataSetBindingSource.Position = 0;
            // 
            // FormList
            // 
            AutoScaleDimensions = new SizeF( 6F, 12F );
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new Size( 762, 442 );
            Controls.Add( splitContainer1 );
            Controls.Add( statusStrip1 );
            Controls.Add( menuStrip1 );
            MainMenuStrip = menuStrip1;
            Name = "FormList";
            Text = "title";
            SizeChanged += new EventHandler( FormList_SizeChanged );
            Shown += new EventHandler( FormList_Shown );
            statusStrip1.ResumeLayout( false );
            statusStrip1.PerformLayout();
            menuStrip1.ResumeLayout( false );
            menuStrip1.PerformLayout();
            splitContainer1.Panel1.ResumeLayout( false );
            splitContainer1.Panel2.ResumeLayout( false );
            splitContainer1.ResumeLayout( false );
            tableLayoutPanel1.ResumeLayout( false );
            splitContainer2.Panel1.ResumeLayout( false );
            splitContainer2.Panel2.ResumeLayout( false );
            splitContainer2.ResumeLayout( false );
            ((ISupportInitialize)gridFiles).EndInit();
            ((ISupportInitialize)fileListBindingSource).EndInit();
            ((ISupportInitialize)dataSet).EndInit();
            ((ISupportInitialize)dataSetBindingSource).EndInit();
            ResumeLayout( false );
            PerformLayout();
        }
    }
}
