using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

namespace KnowledgeFileManager.Tests
{
    /// <summary>
    /// The base folder that the tests' App.config names, the main window on it, and the answers
    /// to the modal dialogs that the program opens.
    /// </summary>
    internal static class TestSupport
    {
        public const string BaseFolder = "/tmp/KnowledgeFileManager.Tests";

        /// <summary>
        /// Lays the base folder anew: folders A and B, two documents and a text file in A.
        /// </summary>
        public static void ResetBaseFolder()
        {
            if ( Directory.Exists( BaseFolder ) )
            {
                Directory.Delete( BaseFolder, true );
            }
            Directory.CreateDirectory( BaseFolder + "/A" );
            Directory.CreateDirectory( BaseFolder + "/B" );
            MakeDocx( BaseFolder + "/A/plan.docx", "Plan", "Report", "2026/12/24" );
            MakeDocx( BaseFolder + "/A/memo.docx", "Memo", "Minutes", "2027/01/10" );
            File.WriteAllText( BaseFolder + "/A/notes.txt", "plain text" );
        }

        public static void MakeDocx( string path, string title, string category, string limit )
        {
            using ( WordprocessingDocument doc = WordprocessingDocument.Create( path, DocumentFormat.OpenXml.WordprocessingDocumentType.Document ) )
            {
                new W.Document( new W.Body( new W.Paragraph( new W.Run( new W.Text( title ) ) ) ) ).Save( doc.AddMainDocumentPart() );
                doc.PackageProperties.Title = title;
                doc.PackageProperties.Category = category;
                FormEditor.SetCustomProperty( doc, "WorkLimit", limit, FormBase.PropertyTypes.Text );
            }
        }

        /// <summary>
        /// The main window on a fresh base folder, shown, with folder A selected.
        /// </summary>
        public static FormList OpenMainWindow()
        {
            ResetBaseFolder();
            FormList form = new FormList();
            form.Show();
            Application.DoEvents();
            if ( !Find<Button>( form, "btnCreateFolder" ).Enabled )
            {
                Find<MenuStrip>( form, "menuStrip1" ).Items[1].PerformClick();
            }
            Select( form, "A" );
            return form;
        }

        public static T Find<T>( Control parent, string name ) where T : Control
        {
            return (T)parent.Controls.Find( name, true )[0];
        }

        public static object Field( object owner, string name )
        {
            return owner.GetType().GetField( name, BindingFlags.NonPublic | BindingFlags.Instance ).GetValue( owner );
        }

        /// <summary>
        /// Raises a control's event through its protected On... method, as a user action would.
        /// </summary>
        public static void Raise( Control control, string method, EventArgs e )
        {
            MethodInfo on = null;
            for ( Type t = control.GetType(); on == null; t = t.BaseType )
            {
                on = t.GetMethod( method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null );
            }
            on.Invoke( control, new object[] { e } );
        }

        public static void Select( FormList form, string folder )
        {
            TreeView tree = Find<TreeView>( form, "treeFolder" );
            tree.SelectedNode = folder == null ? tree.Nodes[0] : Node( tree.Nodes[0], folder );
            Application.DoEvents();
        }

        /// <summary>
        /// The child node of the given folder name; the tree keys its nodes by full path.
        /// </summary>
        public static TreeNode Node( TreeNode parent, string folder )
        {
            return parent.Nodes.Cast<TreeNode>().FirstOrDefault( n => n.Text == folder );
        }

        public static DataGridView Grid( FormList form )
        {
            return Find<DataGridView>( form, "gridFiles" );
        }

        /// <summary>
        /// The file list's row of the given file name.
        /// </summary>
        public static DataGridViewRow Row( FormList form, string fileName )
        {
            return Grid( form ).Rows.Cast<DataGridViewRow>().First( r => (string)r.Cells[0].Value == fileName );
        }

        public static List<string> FileNames( FormList form )
        {
            return Grid( form ).Rows.Cast<DataGridViewRow>().Select( r => (string)r.Cells[0].Value ).ToList();
        }

        /// <summary>
        /// Presses the row as a user does, without selecting it first. The press starts a drag of
        /// the row; the given action runs while the drag is on, and then the button is released.
        /// </summary>
        public static void SelectRow( FormList form, string fileName, Action whileDragging = null )
        {
            DataGridView grid = Grid( form );
            DataGridViewRow row = Row( form, fileName );
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle( 0, row.Index, false );
            // Mono's drag loop ends when the button is released, which a second thread does. A
            // failure of the action is thrown again once the drag has ended.
            Exception failure = null;
            new System.Threading.Thread( () =>
            {
                System.Threading.Thread.Sleep( 300 );
                try
                {
                    grid.Invoke( whileDragging ?? ( () => { } ) );
                }
                catch ( Exception ex )
                {
                    failure = ex;
                }
                Type x11 = typeof( Form ).Assembly.GetType( "System.Windows.Forms.XplatUIX11" );
                object dnd = x11.GetField( "Dnd", BindingFlags.NonPublic | BindingFlags.Static ).GetValue( null );
                dnd.GetType().GetMethod( "HandleButtonUpMsg", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance ).Invoke( dnd, null );
            } ) { IsBackground = true }.Start();
            Raise( grid, "OnMouseDown", new MouseEventArgs( MouseButtons.Left, 1, cell.X + 5, cell.Y + 5, 0 ) );
            if ( failure != null )
            {
                throw failure;
            }
        }

        /// <summary>
        /// Runs the action; each message box that opens meanwhile is recorded and closed with the
        /// given button, and any other modal form is handed to the dialog action.
        /// </summary>
        public static List<string> Answer( Action action, string button = "OK", Action<Form> dialog = null )
        {
            List<string> messages = new List<string>();
            HashSet<Form> handled = new HashSet<Form>();
            using ( Timer timer = new Timer { Interval = 100 } )
            {
                timer.Tick += ( s, e ) =>
                {
                    foreach ( Form form in Application.OpenForms.Cast<Form>().Where( f => f.Modal && f.Visible && !handled.Contains( f ) ).ToList() )
                    {
                        handled.Add( form );
                        // A dialog object that is shown again, as the file dialog is, is answered again.
                        form.VisibleChanged += ( o, a ) => handled.Remove( (Form)o );
                        FieldInfo text = form.GetType().GetField( "msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance );
                        if ( text != null )
                        {
                            messages.Add( (string)text.GetValue( form ) );
                            form.Controls.OfType<Button>().First( b => b.Text == button ).PerformClick();
                        }
                        else
                        {
                            // Run outside the tick: Mono fires no tick of a timer whose tick is
                            // still running, and the dialog may open further dialogs.
                            Form opened = form;
                            opened.BeginInvoke( new Action( () => dialog( opened ) ) );
                        }
                    }
                };
                timer.Start();
                action();
            }
            return messages;
        }

        /// <summary>
        /// The text of a setting.xml message in the given language.
        /// </summary>
        public static string Message( string id, string lang = "jpn" )
        {
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.Load( Path.Combine( AppDomain.CurrentDomain.BaseDirectory, "setting.xml" ) );
            return xml.SelectSingleNode( "/setting/localize[@lang='" + lang + "']/messages/message[@id='" + id + "']" ).InnerText;
        }
    }
}
