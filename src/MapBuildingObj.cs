/*
 * Renders an alliance building on a map cell. Show runs the base Show, resets both work
 * animations, then fills the name and status labels, the badge and the sickle. It also switches
 * the side effect on for towers and cities of the viewer's alliance. Hide puts the name label back
 * at z -100, clears the labels and effects, and hands the transform back to MapCache for reuse.
 */
using UnityEngine;
using GKClient;

public class MapBuildingObj : MapRenderObj
{
	public GameObject animBuilding;
	public GameObject animRepairing;
	public UILabel lblName;
	public UILabel lblStatusName;
	public UISprite icoFlag;
	public AllianceBadge badge;
	public UISprite flagSprite;
	public UITexture towerSickle;
	public GameObject sideEffect;
	public GameObject flags;

	public void Awake()
	{
		// The side effect starts hidden until Show finds a tower or city of the same alliance.
		flagSprite.gameObject.SetActive( false );
		sideEffect.gameObject.SetActive(false);
	}

	public override void Show(MapCellVO vo,int moveState = -1)
	{
		base.Show(vo, moveState);

		if(!vo.IsView && !vo.HaveDragonView)
		{
			flagSprite.gameObject.SetActive( false );
		}

		// Both animations are forced off before showName because showName only picks a variant
		// when the animation is not already active. Without this reset, a reused object would keep
		// the previous building's status animation.
		animBuilding.SetActive(false);
		animRepairing.SetActive(false);

		showName();

		if(vo.building != null && vo.building.IsSameAlliance
			&& (vo.building.IsTower  || vo.building.IsCity))
		{
			sideEffect.gameObject.SetActive(true);
		}else
		{
			sideEffect.gameObject.SetActive(false);
		}
	}

	private void showName()
	{
		lblName.gameObject.SetActive(true);
		badge.gameObject.SetActive(true);
		icoFlag.gameObject.SetActive(false);
        // Banner flags appear only on a city that is not damaged.
        flags.gameObject.SetActive(vo.building.IsCity && !vo.building.IsDamaged);
		if(vo.IsSameAlliance)
		{
			lblName.effectColor = NGUIText.ParseColor("061b12");
			lblName.color = NGUIText.ParseColor("d38d12");
		}else
		{
			lblName.effectColor = NGUIText.ParseColor("071B27");
			lblName.color = NGUIText.ParseColor("8fafc1");
		}
		
		// BUILDING and REPAIRING share the building animation, BE_ATTACK uses the repairing
		// animation, and any other status shows neither. The variant follows the building's size:
		// big for a city, middle for a tower, normal otherwise.
		switch(vo.building.CurrentStatus)
		{
		case AllianceBuildingStatus.BUILDING:
		case AllianceBuildingStatus.REPAIRING:
			if(!animBuilding.activeSelf)
			{
				animBuilding.SetActive(true);
				AnimElement a = animBuilding.GetComponent<AnimElement>();
				if(vo.building.IsCity)
				{
					a.big.gameObject.SetActive(true);
					a.middle.gameObject.SetActive(false);
					a.normal.gameObject.SetActive(false);
					
				}else if(vo.building.IsTower)
				{
					a.big.gameObject.SetActive(false);
					a.middle.gameObject.SetActive(true);
					a.normal.gameObject.SetActive(false);
				}else
				{
					a.big.gameObject.SetActive(false);
					a.middle.gameObject.SetActive(false);
					a.normal.gameObject.SetActive(true);
				}
			}

			break;
		case AllianceBuildingStatus.BE_ATTACK:
			if(!animRepairing.activeSelf)
			{
				animRepairing.SetActive(true);
				AnimElement a = animRepairing.GetComponent<AnimElement>();
				if(vo.building.IsCity)
				{
					a.big.gameObject.SetActive(true);
					a.normal.gameObject.SetActive(false);
					
				}else
				{
					a.big.gameObject.SetActive(false);
					a.normal.gameObject.SetActive(true);
				}
			}
			break;
		}

		lblName.text = Utils.AddBrackets(vo.alliance_tag,vo.building.buildingName);
		lblStatusName.text = vo.building.statusDesc;

		Vector3 localPosition = lblStatusName.transform.localPosition;
		// Offsets the status label by half the width difference. For a name 200 wide and a status
		// 120 wide, x becomes -(200 - 120) * 0.5 = -40.
		localPosition.x = -(lblName.width - lblStatusName.width) * 0.5f;
		lblStatusName.transform.localPosition = localPosition;

		Vector3 namePosition = lblName.transform.localPosition;
		// Cities sit at z -130 and other buildings at -110; Hide resets this to -100 for the next
		// use of the object.
		if(vo.building.IsCity)
		{
			namePosition.z = -130f;
		}else
		{
			namePosition.z = -110f;
		}
		lblName.transform.localPosition = namePosition;

		badge.SetBadge(new AllianceBadgeVO(vo.alliance_icon));
		AllianceTerritoryProxy.Instance.SetTowerSickle(towerSickle, vo.building);
	}

	protected override void LayoutWithMove()
	{
		if(vo.building.IsCity)
		{
			scale.x = scale.z  = 400f;
			pos.x = 6f;
		}
		else if(vo.building.IsTower)
		{
			scale.x = scale.z = 280f;
			pos.x = -10f;
		}
		else
		{
			scale.x = scale.z= 300f;
			pos.x = -10f;
		}

		// The small z lift applies only when moveState is not 1.
		if(moveState != 1)
		{
			pos.z = 0.2f;
		}
	}
	
	protected override void DisplayPath()
	{
		// The icon path depends on both the building type and its damaged flag, so a damaged
		// building gets its own texture.
		tilePath = AllianceTerritoryProxy.Instance.GetBuildingIco(vo.building.typeid, vo.building.IsDamaged);
	}

	protected override void DisplayTexture()
	{
		base.DisplayTexture ();
	}
	
	public override void Hide()
	{
		base.Hide();
		Vector3 localPosition = lblName.transform.localPosition;
		localPosition.z = -100f;
		lblName.transform.localPosition = localPosition;
		lblName.gameObject.SetActive(false);
		lblStatusName.text = string.Empty;
		sideEffect.gameObject.SetActive(false);
		badge.gameObject.SetActive(false);
		flags.gameObject.SetActive(false);
		// Returns the object to the map cache; the resets above keep a later Show from inheriting
		// this building's labels and effects.
		MapCache.Instance.DeSpawn( this.transform );
	}
}
