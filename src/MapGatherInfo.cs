/*
 * Displays a gathering troop's status on a resource site: load, gathering speed with its buff,
 * progress, remaining time and troops, plus a toggleable help panel. The mediator calls UpdateData
 * with a built vo and the window title; this fills the labels, starts a per-second updateTime
 * refresh and gives the help panel a close callback that shows the help button again. updateTime
 * refreshes progress and time from the stored vo until leftTime is no longer positive, then stops
 * itself and hides the window.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register( typeof( MapGatherInfoMediator ) )]
[ContentID( "map_gather_info" )]
[RequireComponent(typeof(__RegisterMediator))]
public class MapGatherInfo : GKContent {
	public UILabel lblLoad = null;
	public UILabel lblLoadNum = null;
	public UILabel lblSpeed = null;
	public UILabel lblSpeedNum = null;
	public UILabel lblProgress = null;
	public UILabel lblGathering = null;
	public UILabel lblTime = null;
	public UILabel lblBuff = null;
	public UISlider progress = null;
	public UISprite ico_res = null;
	public MapTroopInfoContent troopContent = null;
	public UIHelpContent helpContent = null;
	public UIButton lblHelp = null;
	
	GKView.MapGatherVO vo;

	public void Awake() {
		InitHelpContent ();
	}
	
	public void UpdateData( GKView.MapGatherVO vo , string titleString) {
		this.vo = vo;
		lblLoad.text = SELSAVIO.I18N.I18n.T("common.loadtotal") + ": ";
		ico_res.spriteName = vo.resSpriteName;
		lblLoadNum.text = string.Format( "{0}/{1}", vo.res_amount_total.FormatWithComma(), vo.total.FormatWithComma() );
		lblSpeed.text = SELSAVIO.I18N.I18n.T("effect.resource_gethering_speed") + ": ";
		lblSpeedNum.text = vo.speed.FormatWithComma() + "/h";
		Utils.FormatBuffText(vo.buff, lblBuff, string.Empty);
		lblProgress.text = SELSAVIO.I18N.I18n.T("common.progress") + ": ";
		lblGathering.text = string.Format( "{0}/{1}", vo.haveGethed.FormatWithComma(), vo.res_amount_total.FormatWithComma() );
		lblTime.text = Formatter.FormatTime( vo.leftTime );
		// Progress is the gathered amount over the total resource amount, and it is set only when
		// load is positive. Example: 300 of 1200 gives 0.25.
		if( vo.load > 0 ) {
			progress.value = vo.haveGethed * 1.0f / vo.res_amount_total;
		} else {
			progress.value = 0;
		}
		Utils.ConnectLabel(lblSpeed, lblSpeedNum);
		Utils.ConnectLabel(lblSpeedNum, lblBuff);

		string totalTroopsStr = SELSAVIO.I18N.I18n.T("common.totaltroops");
		troopContent.setData( vo.troops, totalTroopsStr, vo.totalTroops.FormatWithComma() );
		InvokeRepeating( "updateTime", 0, 1 );
		
		// Closing the help panel restores the help button that OnClickHelp hides.
		helpContent.SetAttr (titleString, SELSAVIO.I18N.I18n.T("common.gathering.tip"), 
		                     delegate() {
			lblHelp.gameObject.SetActive(true);
			helpContent.Hide();
		}, false);
	}

	public void InitHelpContent() {
		helpContent.Hide ();
	}
	
	public void OnClickHelp() {
		helpContent.Show ();
		lblHelp.gameObject.SetActive (false);
	}
	
	private void updateTime() {
		if( vo.leftTime > 0 ) {
			lblGathering.text = string.Format( "{0}/{1}", vo.haveGethed, vo.res_amount_total );
			lblTime.text = Formatter.FormatTime( vo.leftTime );
			if( vo.totalRes > 0 ) {
				progress.value = vo.haveGethed * 1f / vo.res_amount_total;
			} else {
				progress.value = 0;
			}
		} else {
			// The repeat is cancelled before the window is hidden, so the view closes itself when
			// gathering time runs out.
			CancelInvoke( "updateTime" );
			GKFrameManager.Instance.Hide( "mapgatherinfo" );
		}
	}
}
