namespace GKClient
{
    /// <summary>
    /// The content of one message or report. A content class reads its own JSON (ParseContent)
    /// and falls back to empty details (ParseFail) when there is none or it cannot be read.
    /// </summary>
    public abstract class MessageContentVO
    {
        private string _title;

        public virtual string title
        {
            get { return _title; }
            set { _title = value; }
        }

        public abstract string msgIco { get; }

        public abstract string SummaryTitle { get; }

        public abstract string summary { get; }

        private string _headbg = string.Empty;

        /// <summary>
        /// The sprite behind the message page's header; none unless one is set.
        /// </summary>
        public virtual string headbg
        {
            get { return _headbg; }
            set { _headbg = value; }
        }

        public void SetContent(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                ParseFail();
                return;
            }
            try
            {
                ParseContent(content);
            }
            catch (System.Exception)
            {
                ParseFail();
            }
        }

        protected abstract void ParseContent(string content);

        protected abstract void ParseFail();
    }
}
