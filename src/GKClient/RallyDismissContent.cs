/*
 * Turns a rally-cancellation message's JSON body into mailbox text and icons. ParseContent
 * deserializes the body into details, or ParseFail puts in a default instance. Every text property
 * reads details, so one of the two must have run before any text is requested. The summary names
 * the player who cancelled, desc names that player and the target, and title reuses summary.
 */
using System.Collections.Generic;
using SELSAVIO;
namespace GKClient
{
    public class RallyDismissContent : MessageContentVO
    {
        /// <summary>
        /// Null until ParseContent or ParseFail runs; summary, title and desc dereference it
        /// without a check.
        /// </summary>
        private RallyDismissJson details;

        public RallyDismissContent()
        {
        }

        /// <summary>
        /// Holds the parsed message body. After ParseFail the two target names are empty strings,
        /// while player_name and alliance_name stay null.
        /// </summary>
        private class RallyDismissJson
        {
            public int done_time;
            public int player_id;
            public string player_name;
            public long alliance_id;
            public string alliance_name;
            public int target_player_id;
            public string target_player_name = string.Empty;
            public long target_alliance_id;
            public string target_alliance_name = string.Empty;
            public int march_type;
            public RallyDismissJson()
            {

            }
        }

        public override string msgIco
        {
            get { return "ico_mail_sys"; }
        }

        public override string SummaryTitle
        {
            get
            {
                return SELSAVIO.I18N.I18n.T("message.content.rallycancel.title", null);
            }
        }

        public override string summary
        {
            get
            {
                var dic = new Dictionary<string, object>()
                {
                    {"player", details.alliance_name.AddBrackets(details.player_name)}
                };
                return SELSAVIO.I18N.I18n.T("message.summary.rallycancel", dic);
            }
        }

        /// <summary>
        /// The getter rebuilds the text from details on every read, so a value given to the setter
        /// is stored on the base but not returned here.
        /// </summary>
        public override string title
        {
            get
            {
                return this.summary;
            }
            set
            {
                base.title = value;
            }
        }

        public string desc
        {
            get
            {
                var dic = new Dictionary<string, object>()
                {
                    {"player", details.alliance_name.AddBrackets(details.player_name)},
                    {"target", details.target_alliance_name.AddBrackets(details.target_player_name)}
                };
                return SELSAVIO.I18N.I18n.T("message.content.rallycancel.desc", dic);
            }
        }

        public string PlayerIco
        {
            get
            {
                return ResourceManager.Instance.GetMsgNPCIco();
            }
        }

        protected override void ParseContent(string content)
        {
            details = JsonUtil.ToObject<RallyDismissJson>(content);
        }

        protected override void ParseFail()
        {
            details = new RallyDismissJson();
        }
    }
	
}
