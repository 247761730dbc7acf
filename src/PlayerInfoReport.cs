/*
 * Fills the attacker or defender side of a PvP report panel. SetData picks that side's fields of
 * the ReportContent: title, avatar loaded through a callback, name, city link, lost power, troop
 * and trap figures, boost texts and a throne title icon. A defender that is a barbarian camp gets
 * a name built from the camp level and the map's camp icon instead. Awake must run first because
 * it caches the defense label position that SetData restores. ClickThroneIcon sends the stored
 * side's throne title and player name up the hierarchy as "ShowThroneBuf".
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.I18N;


public class PlayerInfoReport : MonoBehaviour
{
    public UILabel lblTitle;
    public UITexture playerIco;
    public AllianceBadge badge;
    public UILabel lblName;
    public LinkButton linkCoord;
    public UILabel lblPower;
    public UILabel lblTroops;
    public UILabel lblTroopsNumber;
    public UILabel lblWounded;
    public UILabel lblWoundedNumber;
    public UILabel lblKilled;
    public UILabel lblKilledNumber;
    public UILabel lblSurvived;
    public UILabel lblSurvivedNumber;
    public UILabel lblTrap;
    public UILabel lblTrapNumber;


    public UILabel lblTroopBoost;

    public UILabel lblAttack;
    public UILabel lblDefense;
    public UILabel lblNone;

    private GKClient.ReportContent report;
    private bool isAttacker;

    /// <summary>
    /// Design-time position of lblDefense, restored whenever an attack boost is shown.
    /// </summary>
    private Vector3 lblDefensePos;

    public ThroneTitleIco throneico;
    public void Awake()
    {
        lblTroops.text = I18n.T("dialogs.report.troops.title");
        lblKilled.text = I18n.T("dialogs.report.killed.title");
        lblWounded.text = I18n.T("dialogs.report.wounded.title");
        lblSurvived.text = I18n.T("dialogs.report.survived.title");
        lblTrap.text = I18n.T("dialogs.report.trap.title");
        lblTroopBoost.text = I18n.T("dialogs.report.boost.title");

        lblDefensePos = lblDefense.transform.localPosition;

        // The badge starts hidden, and the defender branch of SetData hides it again.
        SetBadge(false);
    }

    /// <summary>
    /// Acts only if a badge is assigned. The icon is applied only when it is a non-empty
    /// six-character string; otherwise a visible badge keeps its previous image.
    /// </summary>
    private void SetBadge(bool visible, string icon = null)
    {
        if (badge != null)
        {
            if (visible)
            {
                badge.gameObject.SetActive(true);
                if (!string.IsNullOrEmpty(icon) && icon.Length == 6)
                    badge.SetBadge(new GKClient.AllianceBadgeVO(icon));
            }
            else
            {
                badge.gameObject.SetActive(false);
            }
        }

    }

    public void SetData(GKClient.ReportContent report, bool isAttacker, PvPReportTypeConstants type)
    {
        this.report = report;
        this.isAttacker = isAttacker;
        // 0 means no throne title; each branch overwrites it with that side's title type.
        int throne_type = 0;
        if (isAttacker)
        {
            this.lblTitle.text = I18n.T("dialgos.report.attacker.title");
            // The texture arrives through the callback, so the icon can change after SetData has
            // returned.
            PlayerProxy.Instance.loadIconTexture(report.attackerico, delegate(Texture2D obj)
            {
                playerIco.mainTexture = obj;
            });
            lblName.text = report.attackername;
            linkCoord.SetLinkText(report.aCityX, report.aCityY);
            // Removed first, so that repeated SetData calls keep one handler.
            linkCoord.OnLinkHandler -= LinkHandler;
            linkCoord.OnLinkHandler += LinkHandler;

            // The power label shows power lost, not total power.
            lblPower.text = I18n.T("common.power") + ": " + report.aLostPower.FormatWithComma();

            lblTroopsNumber.text = report.totalATroops.FormatWithComma();
            lblWoundedNumber.text = report.woundedATroops.FormatWithComma();
            lblKilledNumber.text = report.killedATroops.FormatWithComma();
            lblSurvivedNumber.text = report.survivedATroops.FormatWithComma();
            lblTrapNumber.text = report.lostATraps.FormatWithComma();
            // "None" is shown only when both boost strings are empty. If either one is set, both
            // labels are filled, and one of them may be blank.
            if (string.IsNullOrEmpty(report.troopAttackBoostA) && string.IsNullOrEmpty(report.troopDDefenseBoostA))
            {
                lblNone.text = I18n.T("common.none");
                lblAttack.text = string.Empty;
                lblDefense.text = string.Empty;
            }
            else
            {
                lblNone.text = string.Empty;
                lblAttack.text = report.troopAttackBoostA;
                lblDefense.text = report.troopDDefenseBoostA;
            }
            throne_type = report.attack_throne_title_type;
        }
        else
        {
            this.lblTitle.text = I18n.T("dialogs.report.defender.title");

            SetBadge(false);

            playerIco.gameObject.SetActive(true);
            // A camp uses the report's x and y and the map's camp icon, and its name is the
            // translated camp label plus a level prefix and campsite_level. A player uses city
            // coordinates and their own avatar.
            if (report.IsCampsite)
            {
                lblName.text = I18n.T("common.barbariancamp") + string.Format(" {0}{1}", I18n.T("common.lv"), report.campsite_level);
                playerIco.mainTexture = MapProxy.Instance.MapCampsiteIco;
                linkCoord.SetLinkText(report.x, report.y);
            }
            else
            {
                lblName.text = report.defendername;
                PlayerProxy.Instance.loadIconTexture(report.defenderico, delegate(Texture2D obj)
                {
                    playerIco.mainTexture = obj;
                });
                linkCoord.SetLinkText(report.dCityX, report.dCityY);
            }
            linkCoord.OnLinkHandler -= LinkHandler;
            linkCoord.OnLinkHandler += LinkHandler;

            // If an attack on a player, not a camp, failed completely, the defender figures are
            // masked with "???". A null mask lets each ?? fall through to the real number.
            string mask = (type == PvPReportTypeConstants.ATTACK_FAILED_COMPLETELY) && !report.IsCampsite ? "???" : null;

            // Lost power is never masked; only the figures below are.
            lblPower.text = I18n.T("common.power") + ": " + report.dLostPower.FormatWithComma();
            lblTroopsNumber.text = mask ?? report.totalDTroops.FormatWithComma();
            lblWoundedNumber.text = mask ?? report.woundedDTroops.FormatWithComma();
            lblKilledNumber.text = mask ?? report.killedDTroops.FormatWithComma();
            lblSurvivedNumber.text = mask ?? report.survivedDTroops.FormatWithComma();
            lblTrapNumber.text = mask ?? report.lostDTraps.FormatWithComma();
            if (string.IsNullOrEmpty(report.troopAttackBoostD) && string.IsNullOrEmpty(report.troopDDefenseBoostD))
            {
                lblNone.text = I18n.T("common.none");
                lblAttack.text = string.Empty;
                lblDefense.text = string.Empty;
            }
            else
            {
                lblNone.text = string.Empty;
                lblAttack.text = report.troopAttackBoostD;
                lblDefense.text = report.troopDDefenseBoostD;
            }

            // Masking also overrides the boost texts: lblNone shows "???" and both boost labels
            // are blanked.
            if (mask != null)
            {
                lblNone.text = mask;
                lblAttack.text = string.Empty;
                lblDefense.text = string.Empty;
            }
            throne_type = report.defence_throne_title_type;

        }

        // When no attack boost is shown, the defense label moves into the attack label's slot so
        // no gap is left; otherwise it goes back to its cached position.
        if (string.IsNullOrEmpty(lblAttack.text))
        {
            lblDefense.transform.localPosition = lblAttack.transform.localPosition;
        }
        else
        {
            lblDefense.transform.localPosition = lblDefensePos;
        }

        // A non-zero value is cast to ThroneTitleType and shown; zero hides the icon.
        if (throne_type != 0)
        {
            throneico.gameObject.SetActive(true);
            throneico.SetThroneTitle((ThroneTitleType)throne_type);
        }else{
            throneico.gameObject.SetActive(false);
        }
    }

    private void LinkHandler(int x, int y, int kingdomID)
    {

        MessageProxy.Instance.LinkToMapCoord(x, y);
    }


    /// <summary>
    /// Reads the report and side stored by the last SetData, so SetData must have run first; the
    /// title value is cast without the zero check SetData applies.
    /// </summary>
    public void ClickThroneIcon()
    {
        SendMessageUpwards("ShowThroneBuf", new ThroneTitleVO()
        {
            titleType= (ThroneTitleType)(isAttacker? report.attack_throne_title_type : report.defence_throne_title_type),
            playerName=isAttacker ? report.attackername:report.defendername
        });
    }
}
