/*
 * Builds the mailbox texts for a report that an alliance building was destroyed. The parsed body
 * (details) supplies the building type id, the alliance tag and name, and the map coordinates.
 * PlayerName joins tag and name, and title and desc each pass it to I18n.T together with the
 * building name looked up from the type id. summary returns title, so the list line and the title
 * are the same text, while desc gives the longer content without coordinates.
 */
using System.Collections.Generic;
using SELSAVIO;

namespace GKClient
{
    public class ReportAllianceBuildingDestroyContent : MessageContentVO
    {
        private class ReportBuildingDestroyJson
        {
            public int building_typeid;
            public string alliance_tag;
            public string alliance_name;
            public int x;
            public int y;
            public int done_time;

            public ReportBuildingDestroyJson()
            {

            }
        }

        /// <summary>
        /// Set by ParseContent or, after a failed parse, by ParseFail; the text properties read it
        /// without a null check.
        /// </summary>
        private ReportBuildingDestroyJson details;

        private string _headbg = string.Empty;

        public ReportAllianceBuildingDestroyContent()
        {
        }

        public override string msgIco
        {
            get
            {
                return "ico_mail_territory";
            }
        }

        public override string SummaryTitle
        {
            get
            {
                return SELSAVIO.I18N.I18n.T("dialogs.message.territorydestroyreport.summarytitle", null);
            }
        }

        public override string summary
        {
            get { return title;}
        }

        public string desc
        {
            get
            {
                var dic = new Dictionary<string, object>();
                dic["typename"] = AllianceBuildingVO.GetBuildingNameByTypeId(details.building_typeid);
                dic["player"] = this.PlayerName;
                return SELSAVIO.I18N.I18n.T("dialogs.message.territorydestroyreport.content", dic);
            }
        }

        public override string title
        {
            get
            {
                var dic = new Dictionary<string, object>();
                dic["typename"] = AllianceBuildingVO.GetBuildingNameByTypeId(details.building_typeid);
                dic["player"] = this.PlayerName;
                // x and y go in as ints, so a building at (120, 45) fills the x and y placeholders
                // with 120 and 45.
                dic["x"] = details.x;
                dic["y"] = details.y;
                return SELSAVIO.I18N.I18n.T("dialogs.message.territorydestroyreport.summary", dic);
            }
        }

        private string PlayerName
        {
            get {
                // After ParseFail both alliance_tag and alliance_name are null, and those nulls
                // are what reach AddBrackets.
                return details.alliance_tag.AddBrackets(details.alliance_name);
            }
        }

        protected override void ParseContent(string content)
        {
            details = JsonUtil.ToObject<ReportBuildingDestroyJson>(content);
        }

        protected override void ParseFail()
        {
            details = new ReportBuildingDestroyJson();
        }

        /// <summary>
        /// The getter returns the fixed key msg_8 whatever the setter stored.
        /// </summary>
        override public string headbg {
            get
            {
                return "msg_8";
            }
            set {
                _headbg = value;
            }
        }

        public string PlayerIco
        {
            get
            {
                return PlayerProxy.Instance.getIcoPath(0);
            }
        }
    }
}
