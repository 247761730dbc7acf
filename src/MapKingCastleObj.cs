/*
 * Displays the throne cell. While the throne is at peace or not yet open, Show runs a countdown to
 * the next battle; otherwise it shows the occupy time. Both displays refresh once a second through
 * InvokeRepeating. When the countdown reaches zero, UpdateTime switches to the occupy display and
 * asks ThroneBattleProxy to start the battle. Hide cancels both repeating calls before returning
 * the object to MapCache.
 */
using SELSAVIO;
using GKClient;
using UnityEngine;

public class MapKingCastleObj : MapRenderObj
{
	public MeshRenderer safeMask;
	public GameObject peace;
	public GameObject tip;
	public UILabel lblDesc;
	public UILabel lblTime;
	public UILabel lblKingName;
	public AllianceBadge badge;
	public GameObject kingSafetyEffect;
	
	public void Awake()
	{
		// The tile stays hidden until Show turns it on.
		tile.gameObject.SetActive(false);
	}
	
	protected override void Layout()
	{
		safeMask.gameObject.SetActive(true);
		safeMask.material.mainTexture = Resources.Load<Texture2D>("Textures/Map/map_king_safety");
		safeMask.transform.localPosition = new Vector3(-20f , 2f , 42f);
		safeMask.transform.localScale = new Vector3(700f,1f,700f);
	}

	protected override void DisplayName()
	{
		base.DisplayName();
		this.name = "king";
	}
	
	protected override void DisplayPath()
	{
	}
	
	protected override void DisplayTexture()
	{
		MapProxy.Instance.setMainTexture(tile.material, "Textures/Map/king");
	}
	
	public override void UpdateColor(Color color)
	{
		safeMask.material.color = color;
	}

	public override void Show (MapCellVO vo,int moveState = -1)
	{
		tile.gameObject.SetActive(true);
		tip.gameObject.SetActive(true);
		base.Show (vo, moveState);
		// A throne that is not open shows a coming-soon text and no timer; a throne at peace runs
		// the countdown.
		if(vo.throne.IsPeace || vo.throne.IsNotOpen)
		{
			peace.gameObject.SetActive(true);
			safeMask.gameObject.SetActive(true);
			// Stops a countdown left over from an earlier Show so that only one repeat runs.
			if(IsInvoking("UpdateTime"))
			{
				CancelInvoke("UpdateTime");
			}
			if(vo.throne.IsNotOpen)
			{
				tip.gameObject.SetActive(false);
				lblDesc.text = SELSAVIO.I18N.I18n.T("common.comingsoon");
				lblTime.text = string.Empty;
			}else
			{
				// Runs once straight away so the label is filled before the first repeat; the repeat
				// starts first, so a countdown already at zero cancels it there.
				InvokeRepeating("UpdateTime", 0, 1);
				UpdateTime();
			}
		}else
		{
			UpdateBattleStatus();
		}

		if(vo.throne.king != null)
		{
			lblKingName.text = Utils.AddBrackets( vo.throne.king.allianceTag,vo.throne.king.playerName);
			badge.gameObject.SetActive(true);
			badge.SetBadge(vo.throne.king.badgeVO);
		}else
		{
			lblKingName.text = string.Empty;
			badge.gameObject.SetActive(false);
		}
		kingSafetyEffect.SetActive(true);
	}

	private void UpdateBattleStatus()
	{
		peace.gameObject.SetActive(true);
		// The mask stays visible only while vo.throne.IsPeace holds.
		safeMask.gameObject.SetActive(vo.throne.IsPeace);
		UpdateOccupyTime();
		// Cancelling before restarting means repeated calls never stack two repeats.
		if(IsInvoking("UpdateOccupyTime"))
		{
			CancelInvoke("UpdateOccupyTime");
		}
		InvokeRepeating("UpdateOccupyTime", 0, 1);
	}

	private void UpdateOccupyTime()
	{
		if(vo.throne.occupyTime > 0)
		{
			lblDesc.text = SELSAVIO.I18N.I18n.T("common.throneopenstate");
			// && binds before ||, so the time shows when the king has a positive playerId, or
			// whenever the cell is occupied.
			if(vo.throne.king != null && vo.throne.king.playerId > 0 || vo.IsOccupy)
			{
				lblTime.text = Formatter.FormatTime(vo.throne.occupyTime,false);
			}else
			{
				lblTime.text = SELSAVIO.I18N.I18n.T("common.nokingoccupy");
			}
		}else
		{
			lblDesc.text = SELSAVIO.I18N.I18n.T("common.throneopenstate");
			lblTime.text = string.Empty;
			// Once the occupy time runs out, the repeat stops itself.
			CancelInvoke("UpdateOccupyTime");
		}
	}

	private void UpdateTime()
	{
		if(vo.throne.nextBattleTime > 0)
		{
			if(vo.throne.IsPrepare)
			{
				lblDesc.text = SELSAVIO.I18N.I18n.T("common.thronepreparestate");
			}else
			{
				lblDesc.text = SELSAVIO.I18N.I18n.T("common.throneclosestate");
			}
			lblTime.text = Formatter.FormatTime(vo.throne.nextBattleTime,false);
		}else
		{
			lblTime.text = string.Empty;
			CancelInvoke("UpdateTime");
			UpdateBattleStatus();
			ThroneBattleProxy.Instance.StartThroneBattle();
		}
	}

	public override void Hide()
	{
		base.Hide();

		if ((Object)tile.material.mainTexture != null)
		{
		}
		safeMask.gameObject.SetActive(false);
		badge.gameObject.SetActive(false);
		CancelInvoke("UpdateTime");
		CancelInvoke("UpdateOccupyTime");
		MapCache.Instance.DeSpawn( this.transform );
	}
}
