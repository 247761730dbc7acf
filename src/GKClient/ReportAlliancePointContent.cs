/*
 * Builds the mailbox texts for an alliance officer appointment or removal report. op_type picks
 * the branch: 1 means appointment and any other value means removal. title_type is cast to
 * AllianceTitle, and its lowercased name forms the last segment of the translation key.
 */
using SELSAVIO;
using System.Collections.Generic;
namespace GKClient
{
    public class ReportAlliancePointContent : MessageContentVO
    {
        private class ReportAppointJson
        {
            public int op_type;
            public int title_type;
        }

        private ReportAppointJson details;

        public ReportAlliancePointContent()
        {
        }

        public override string msgIco
        {
            get { return "ico_mail_alliance"; }
        }

        public override string SummaryTitle
        {
            get { return SELSAVIO.I18N.I18n.T("dialogs.message.allianceofficer.summarytitle", null); }
        }

        public override string summary
        {
            get { return title; }
        }

        public string desc 
        {
            get 
            {
                // For an enum value with no named member, ToString gives its digits, so a
                // title_type of 7 with no AllianceTitle member of 7 yields a key ending in .7.
                int titleType = details.title_type;

                if (details.op_type == 1)
                {
                    return SELSAVIO.I18N.I18n.T("dialogs.message.appointreport." + ((AllianceTitle)titleType).ToString().ToLower(), null);
                }

                // Reached for every op_type other than 1, including 0 after ParseFail, which also
                // leaves title_type at 0.
                string key = "dialogs.message.deposereport.content";
                var dic = new Dictionary<string, object>();
                dic["allianceofficer"] = SELSAVIO.I18N.I18n.T("common.alliance."  + ((AllianceTitle)titleType).ToString().ToLower(), null);
                return SELSAVIO.I18N.I18n.T(key, dic);
            }
        }

        public override string title
        {
            get
            {
                if (details.op_type == 1)
                {
                    return SELSAVIO.I18N.I18n.T("dialogs.message.appointreport.summary", null);
                }
                return SELSAVIO.I18N.I18n.T("dialogs.message.deposereport.summary", null);
            }
        }

        protected override void ParseContent(string content)
        {
            details = JsonUtil.ToObject<ReportAppointJson>(content);
        }

        protected override void ParseFail()
        {
            // ReportAppointJson has no field initializers, so both fields are 0 here.
            details = new ReportAppointJson();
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
