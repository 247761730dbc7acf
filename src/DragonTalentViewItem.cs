/*
 * One talent row that loads the talent icon and shows either a lock description with a Goto button
 * or the talent name with a Use button. For an unlocked talent, a repeating once-per-second call
 * shows the remaining time and progress and disables Use until the time runs out, then stops
 * itself. Clicks send the talent up the hierarchy by method name to DragonTalentView.
 */
using UnityEngine;
using SELSAVIO;

public class DragonTalentViewItem : ViewListItem
{
	public static string TypeName = "DragonTalentViewItem";
    public override string Type
    {
        get {
            return DragonTalentViewItem.TypeName;
        }
    }

	public UITexture ico;
	public GameObject lockGroup;
	public UILabel lblLockDesc;
	public UIButton btnUse;
	public UILabel lblUse;
	public UIButton btnGoto;
	public UILabel lblGoto;
	public UISlider progress;
	public UILabel lblTime;
	
	private DragonTalentVO talentVO;
	
	private void Awake()
	{
		// The label and button fields are null-checked because a row may lack them, but progress
		// is used without a check.
		if(this.lblUse != null) this.lblUse.text = SELSAVIO.I18N.I18n.T("common.use");
		if(this.lblGoto != null) this.lblGoto.text = SELSAVIO.I18N.I18n.T("common.goto");
		this.progress.gameObject.SetActive(false);
	} 
	
	public void SetData(DragonTalentVO vo)
	{
		this.talentVO = vo;
		
		ItemProxy.Instance.loadItemIconTexture2D(talentVO.icoPath, (Texture2D obj)=>{
			this.ico.mainTexture = obj;
		});
		
		// Rows are reused for other talents, so any timer still running is cancelled before the
		// new talent is set up.
		if(this.IsInvoking("updatetime"))
		{
			this.CancelInvoke("updatetime");
		}
		
		if(this.talentVO.isLock)
		{
			this.lockGroup.SetActive(true);
			this.lblLockDesc.text = vo.reqDesc;
			if(this.btnGoto != null) this.btnGoto.gameObject.SetActive(true);
			if(this.btnUse != null) this.btnUse.gameObject.SetActive(false);
			this.progress.gameObject.SetActive(false);
		}
		else
		{
			this.lblLockDesc.text = vo.name;
			this.lockGroup.SetActive(false);
			if(this.btnGoto != null) this.btnGoto.gameObject.SetActive(false);
			if(this.btnUse != null) this.btnUse.gameObject.SetActive(true);
			// Starts at once and repeats every second; the string must match the method name
			// updatetime.
			this.InvokeRepeating("updatetime", 0, 1);
		}
	}
	
	private void updatetime()
	{
		// LeftTime and percent are read fresh on every tick, so the display follows the talent
		// object as it changes.
		if (this.talentVO.LeftTime > 0)
		{
			this.progress.gameObject.SetActive(true);
			this.progress.value = talentVO.percent;
			this.lblTime.text = Formatter.FormatTime(this.talentVO.LeftTime, false);
			if(this.btnUse != null) Utils.disabledButton(this.btnUse);
		}
		else
		{
			this.progress.gameObject.SetActive(false);
			if(this.btnUse != null) Utils.enabledButton(this.btnUse);
			this.CancelInvoke("updatetime");
		}
	}
	
	public void ClickUse()
	{
		// The message name must match DragonTalentView's private handler, or nothing receives it.
		this.SendMessageUpwards("UseDragonTalent", this.talentVO);
	}
	
	public void ClickGoto()
	{
		this.SendMessageUpwards("GotoDragonTalent", this.talentVO);
	}
	
	public void ShowTooltip()
	{
		Vector3 pos = this.ico.transform.localPosition;
		pos.x += this.ico.width / 2f;
		string title = string.Empty;
		// An active talent is labelled active even if it is also cooling down; with neither state
		// the title is empty and the text starts with a bare newline.
		if(this.talentVO.IsActive)
		{
			title = "[66FF71]" + SELSAVIO.I18N.I18n.T("common.dragontalent.activing") + "[-]";
		}
		else if(talentVO.IsCoolDown)
		{
			title = "[66FF71]" + SELSAVIO.I18N.I18n.T("common.dragontalent.cooldowning") + "[-]";
		}
		// The tooltip is anchored at the icon's screen position, taken from the camera of the
		// current UI event.
		UIItemTip.Show(this.talentVO.name, title + "\n" + this.talentVO.desc, this.ico.width, UICamera.current.GetComponent<Camera>().WorldToScreenPoint(ico.transform.position), true);
	}
}
