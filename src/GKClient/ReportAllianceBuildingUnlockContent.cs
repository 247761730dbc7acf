/*
 * Builds the mailbox texts for a report that an alliance building type became unlocked. The text
 * comes from building_type alone: title and desc each look up the building name from it and pass
 * it as typename to their own I18n.T key, and summary returns title. details must be set by
 * ParseContent or ParseFail before any of these are read.
 */
using System.Collections.Generic;
using SELSAVIO;

namespace GKClient
{
    public class ReportAllianceBuildingUnlockContent : MessageContentVO
    {
        private class ReportBuildingUnlockJson
        {
            public int done_time;
            public int building_type;

            public ReportBuildingUnlockJson()
            {

            }
        }

        private ReportBuildingUnlockJson details;

        private string _headbg = string.Empty;

        public ReportAllianceBuildingUnlockContent()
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
                // Uses the same summary-title key as the destroy report, so both report kinds
                // share one heading.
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
                string key = "dialogs.message.territoryunlockreport.content";
                var dic = new Dictionary<string, object>();
                dic.Add("typename", AllianceBuildingVO.GetBuildingNameByTypeId(details.building_type));
				return SELSAVIO.I18N.I18n.T(key, dic);
            }
        }

        public override string title
        {
            get
            {
                string key = "dialogs.message.territoryunlockreport.summary";
                var dic = new Dictionary<string, object>();
                dic.Add("typename", AllianceBuildingVO.GetBuildingNameByTypeId(details.building_type));
                return SELSAVIO.I18N.I18n.T(key, dic);
            }
        }
            
        protected override void ParseContent(string content)
        {
            details = JsonUtil.ToObject<ReportBuildingUnlockJson>(content);
        }

        protected override void ParseFail()
        {
            // Leaves building_type at 0, so title and desc then look up the name for type id 0.
            details = new ReportBuildingUnlockJson();
        }

        /// <summary>
        /// The getter returns msg_8 regardless of any value assigned through the setter.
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
