/*
 * Draws a barbarian camp cell. Show sizes the name background to the localized text plus 50, then
 * places the flag and the level label against that background, and hides name and level when the
 * cell is out of view. Hide waits ATTACK_TIME seconds before running the base Hide when level is
 * -1 and obj_typeid is positive; otherwise it hides at once.
 */
using GKClient;
using SELSAVIO;

public class MapCampsiteObj : MapRenderObj
{
	public UILabel name;
	public UILabel level;
	public UISprite monsterNameBg;
	public UISprite flag;
	private const float ATTACK_TIME = 3.4f;

	public void Awake()
	{
	}

	public override void Show(MapCellVO vo,int moveState = -1)
	{
		base.Show(vo, moveState);
		
		level.text = vo.level.ToString();
		name.text = SELSAVIO.I18N.I18n.T("common.barbariancamp" );
		monsterNameBg.width = name.width + 50;
		// For a background 170 wide, the flag's x is -85 plus the flag width plus 5.
		flag.transform.localPosition = new UnityEngine.Vector3(-monsterNameBg.width/2 + flag.width + 5, flag.transform.localPosition.y, flag.transform.localPosition.z);
		level.transform.localPosition = new UnityEngine.Vector3(monsterNameBg.width/2 - 25 - 14, level.transform.localPosition.y, name.transform.localPosition.z + monsterNameBg.height / 2 + 15.7f);
		this.vo = vo;
		
		if(!vo.IsView && !vo.HaveDragonView)
		{
			setViewFlag(false);
		}else
		{
			setViewFlag(true);
		}
	}
	
	private void setViewFlag(bool isView)
	{
		name.gameObject.SetActive(isView);
		level.gameObject.SetActive(isView);
	}

	protected override void LayoutWithMove()
	{
	}
	
	protected override void DisplayPath()
	{
	}

	protected override void DisplayTexture()
	{
	}
	
	public override void Hide()
	{
		if(vo.level == -1 && vo.obj_typeid > 0)
		{
			Invoke("delayHide" ,ATTACK_TIME);
		}
		else
		{
			delayHide();
		}
	}
	
	private void delayHide()
	{
		// Drops any pending delayed call, so a direct Hide following a delayed one does not hide a
		// second time.
		if(IsInvoking("delayHide"))
		{
			CancelInvoke("delayHide");
		}
		base.Hide();
	}
}
