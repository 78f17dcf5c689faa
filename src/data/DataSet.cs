/*
 * Typed dataset holding one table, FileList, of seven string columns describing files. The table
 * overrides GetRowType and NewRowFromBuilder so that NewRow and NewFileListRow yield FileListRow
 * instances, which callers fill and then append with AddFileListRow.
 */
using System.Data;

namespace KnowledgeFileManager.data
{
    /// <summary>
    /// ファイル一覧のデータセット
    /// </summary>
    public class DataSet : System.Data.DataSet
    {
        public DataSet()
        {
            Tables.Add( new FileListDataTable() );
        }

        public class FileListDataTable : DataTable
        {
            public FileListDataTable() : base( "FileList" )
            {
                // Every column is typed string, so values such as the limit and creation date are
                // stored as text.
                foreach ( string column in new string[] { "filename", "title", "category", "author", "limit", "createdate", "pathname" } )
                {
                    Columns.Add( column, typeof( string ) );
                }
            }

            public FileListRow NewFileListRow()
            {
                return (FileListRow)NewRow();
            }

            public void AddFileListRow( FileListRow row )
            {
                Rows.Add( row );
            }

            protected override System.Type GetRowType()
            {
                return typeof( FileListRow );
            }

            /// <summary>
            /// DataTable.NewRow calls this; without it NewRow would build a plain DataRow and the
            /// cast in NewFileListRow would throw.
            /// </summary>
            protected override DataRow NewRowFromBuilder( DataRowBuilder builder )
            {
                return new FileListRow( builder );
            }
        }

        public class FileListRow : DataRow
        {
            internal FileListRow( DataRowBuilder builder ) : base( builder )
            {
            }
        }
    }
}
