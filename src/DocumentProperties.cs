/*
 * Holds a document's descriptive fields as plain strings plus a failure flag, with a constructor
 * that starts the flag false and a Clear method that resets every field so one instance can be
 * reused.
 */
namespace KnowledgeFileManager
{
    public class DocumentProperties
    {
        private string _title;
        public string Title { get { return _title; } set { _title = value; } }

        private string _category;
        public string Category { get { return _category; } set { _category = value; } }

        private string _author;
        public string Author { get { return _author; } set { _author = value; } }

        private string _limit;
        public string Limit { get { return _limit; } set { _limit = value; } }

        private bool _failed;
        public bool Failed { get { return _failed; } set { _failed = value; } }

        private string _createdate;
        public string CreateDate { get { return _createdate; } set { _createdate = value; } }

        /// <summary>
        /// Only the flag is set here; the string fields stay null until assigned, whereas Clear
        /// leaves them empty strings.
        /// </summary>
        public DocumentProperties()
        {
            _failed = false;
        }

        public void Clear()
        {
            _title = string.Empty;
            _author = string.Empty;
            _category = string.Empty;
            _limit = string.Empty;
            _failed = false;
            _createdate = string.Empty;
        }
    }
}
