/*
 * Shows a player's castle either as level-based art or as a skin texture loaded by item id. Show
 * enables the castle slot, runs the base Show, lets UpdateSkin choose skin or level art, positions
 * the throne title by level band, and then shows the name or hides the flag elements depending on
 * view. DisplayTexture drives setStates, which turns state codes into the protection mask, the
 * fire and the throne title. PriviewSkin and CancelPreviewSkin swap a temporary skin in and
 * restore the cell's own look. Hide clears name, flags, fire and the skin texture before returning
 * the object to MapCache.
 */
using UnityEngine;
using SELSAVIO;
using SELSAVIO.AssetBundles;
using GKClient;


//城堡装饰对象
public class MapCastleObj : MapDataObj
{
	public UILabel lblName;
	public MeshRenderer safeMask;
	public MeshRenderer skin;
	public GameObject fire;
	public AllianceBadge badge;
	public CastleSlot castle;
	public UISprite flag;
	public GameObject titleGroup;
	public ThroneTitleIco title;
	public GameObject kvkTag;
	public GameObject[] flagAnis;
	public GameObject[] waterAnis;
	public GameObject[] effets;
	public GameObject kingSafetyEffect;
	public UISprite levelBG;

	public void Awake()
	{
		// The slot stays hidden until Show, so an object that is never shown draws no castle.
		castle.gameObject.SetActive(false);
	}
	
	public override void Show(MapCellVO vo,int moveState = -1)
	{
		castle.gameObject.SetActive(true);
		// The badge is hidden up front; showName afterwards either hides it again or calls
		// SetBadge on it.
		badge.gameObject.SetActive(false);
		base.Show(vo, moveState);
		UpdateSkin();

		Vector3 p = Vector3.zero;
		// Bands are tested upward, so the first match wins. Level 8 fails < 7 and matches < 10,
		// giving (16.6, 0, 118.4); level 30 and above takes the last branch.
		if(vo.level < 7)
		{
			p = new Vector3(6.1f, 0f, 103.6f);
		}
		else if(vo.level < 10)
		{
			p = new Vector3(16.6f, 0, 118.4f);
		}
		else if(vo.level < 13)
		{
			p = new Vector3(17.5f, 0, 128.9f);
		}
		else if(vo.level < 15)
		{
			p = new Vector3(16.6f, 0, 115.8f);
		}
		else if(vo.level < 19)
		{
			p = new Vector3(17.5f, 0, 139.4f);
		}
		else if(vo.level < 25)
		{
			p = new Vector3(6.2f, 0, 125.5f);
		}
		else if(vo.level < 27)
		{
			p = new Vector3(4.5f, 0, 133.3f);
		}
		else if(vo.level < 30)
		{
			p = new Vector3(5.4f, 0, 141.1f);
		}
		else
		{	
			p = new Vector3(4.5f, 0, 154.2f);
		}
		this.title.transform.localPosition = p;

		if(vo.IsView || vo.HaveDragonView)
		{
			showName();
		}else
		{
			HideFlag();
		}

		// The tag shows only when all three hold: the cell belongs to another player, that
		// player's world differs from the own city's, and GKGameVO.CurrentKid also differs from
		// the own city's from_world_id.
		if(vo.playerId != PlayerProxy.Instance.playerId && vo.from_world_id != CityProxy.Instance.City.from_world_id && GKGameVO.CurrentKid != CityProxy.Instance.City.from_world_id)
		{
			kvkTag.gameObject.SetActive(true);
		}else if(kvkTag.activeSelf)
		{
			kvkTag.gameObject.SetActive(false);
		}

		kingSafetyEffect.SetActive(false);
	}

	/// <summary>
	/// A preview changes only the visuals and leaves vo.skin untouched, so CancelPreviewSkin can
	/// restore the real look through UpdateSkin.
	/// </summary>
	public void PriviewSkin(int itemId)
	{
		ChangeSkin(itemId);
	}

	public void CancelPreviewSkin()
	{
		UpdateSkin();
	}

	private void ChangeSkin(int itemId)
	{
		// Level art, flags, water and effects are all turned off because the skin texture takes
		// their place.
		castle.HideLevel();
        hideCastleFlag();
        hideCastleWater();
        hideCastleEffet();
		skin.gameObject.SetActive(true);
		// The texture arrives in a callback, and setLevel below runs before it does. A null result
		// leaves the material's texture as it was.
		Bundles.Instance.LoadAsset(this, "castle_skin_" + itemId, typeof(Texture2D), obj => {
			if (obj != null) {
				skin.material.mainTexture = obj as Texture2D;
			}
		});
		setLevel ();
	}

	public void UpdateSkin()
	{
		// HasSkin reads vo.skin > 0, so a preview never changes which branch runs here.
		if(HasSkin)
		{
			ChangeSkin(vo.skin);
		}else
		{
			castle.ShowLevel(vo.level);
            showCastleFlag(vo.level);
            showCastleWater(vo.level);
            showCastleEffet(vo.level);

            // Clearing the texture drops the reference to the last loaded skin when the castle
            // falls back to level art.
            skin.material.mainTexture = null; 
			skin.gameObject.SetActive(false);
			setLevel ();
		}
	}
	
	//设置等级位置
	private void setLevel ()
	{
		// Levels above 30 use the second background sprite, 51 high instead of 48 and shifted;
		// level 30 itself still uses the first.
		if (vo.level > 30)
		{
			levelBG.spriteName = "ico_maplevelbg2";
			levelBG.transform.localPosition = new Vector3(-3.9f,1f,7f);
			levelBG.width = 40;
			levelBG.height = 51;
		}else
		{
			levelBG.spriteName = "ico_maplevelbg";
			levelBG.transform.localPosition = new Vector3(0f,1f,0f);
			levelBG.width = 40;
			levelBG.height = 48;
		}

		// Either a skin or a level above 30 moves the label group to the alternate position.
		if(vo.level > 30 || HasSkin )
		{
			lblGroup.transform.localPosition = new Vector3(-48.1f, 3, -58.7f);
		}else
		{
			lblGroup.transform.localPosition = new Vector3(-30.3f, 3, -52.8f);
		}

	}

    /// <summary>
    /// Each object's name must be a range written as two integers joined by a dash, or
    /// Convert.ToInt32 or the index throws. Every object is turned off, and only the first one
    /// whose range contains castlv is turned back on. With objects named 1-9 and 10-30, level 12
    /// shows the second.
    /// </summary>
    public void showCastleFlag(int castlv)
    {
        GameObject target = null;
        for (int i = 0; i < flagAnis.Length; i++)
        {
            if (flagAnis[i].activeSelf)
            {
                flagAnis[i].SetActive(false);
            }
            if (null == target)
            {
                string[] str = flagAnis[i].name.Split('-');
                if (castlv >= System.Convert.ToInt32(str[0]) && castlv <= System.Convert.ToInt32(str[1]))
                {
                    target = flagAnis[i];
                }
            }
        }
        if (null != target)
        {
            target.SetActive(true);
        }
    }

    public void hideCastleFlag()
    {
        for (int i = 0; i < flagAnis.Length; i++)
        {
            if (flagAnis[i].activeSelf)
            {
                flagAnis[i].SetActive(false);
            }
        }
       
    }

    /// <summary>
    /// Uses the same name-range match as showCastleFlag, applied to the water animations.
    /// </summary>
    public void showCastleWater(int castlv)
    {
        GameObject target = null;
        for (int i = 0; i < waterAnis.Length; i++)
        {
            if (waterAnis[i].activeSelf)
            {
                waterAnis[i].SetActive(false);
            }
            if (null == target)
            {
                string[] str = waterAnis[i].name.Split('-');
                if (castlv >= System.Convert.ToInt32(str[0]) && castlv <= System.Convert.ToInt32(str[1]))
                {
                    target = waterAnis[i];
                }
            }
        }
        if (null != target)
        {
            target.SetActive(true);
        }
    }

    public void hideCastleWater()
    {
        for (int i = 0; i < waterAnis.Length; i++)
        {
            if (waterAnis[i].activeSelf)
            {
                waterAnis[i].SetActive(false);
            }
        }

    }

    /// <summary>
    /// Uses the same name-range match, applied to the extra effects.
    /// </summary>
    public void showCastleEffet(int castlv)
    {
        GameObject target = null;
        for (int i = 0; i < effets.Length; i++)
        {
            if (effets[i].activeSelf)
            {
                effets[i].SetActive(false);
            }
            if (null == target)
            {
                string[] str = effets[i].name.Split('-');
                if (castlv >= System.Convert.ToInt32(str[0]) && castlv <= System.Convert.ToInt32(str[1]))
                {
                    target = effets[i];
                }
            }
        }
        if (null != target)
        {
            target.SetActive(true);
        }
    }

    public void hideCastleEffet()
    {
        for (int i = 0; i < effets.Length; i++)
        {
            if (effets[i].activeSelf)
            {
                effets[i].SetActive(false);
            }
        }

    }

    public bool HasSkin {
		get
		{
			return vo.skin > 0;
		}
	}
	
	public override bool showLevel(MapTypeConstants mapType = MapTypeConstants.CITY)
	{
		// The base result is discarded, so this reports true for every map type.
		base.showLevel(mapType);
        return true;
	}
	
	public override void UpdateColor(Color color)
	{
		// The tint goes to both the protection mask and the castle slot so they change together.
		safeMask.material.color = color;
		castle.UpdateColor(color);
	}
	
	protected override void DisplayName()
	{
		// Sets the name of the GameObject itself, not a label.
		base.name = "City";
	}
	
	protected override void DisplayPath()
	{
		tilePath = ResourceManager.Instance.GetMapCastleTextureByLevel(vo.level);
	}
	
	/// <summary>
	/// The override is empty, so the base Layout does not run for castles.
	/// </summary>
	protected override void Layout()
	{
		
	}
	
	protected override void LayoutWithMove()
	{
		scale.x = 185f;
		scale.z  = 185f;
		pos.x = 0;
		
		if(moveState != 1)
		{
			// The 18 z lift applies only when moveState is not 1.
			pos.z = 18f;
		}
	}
	
	protected override void DisplayTexture()
	{
		setStates();
	}
	
	public void setStates()
	{
		// All three overlays are switched off first, then each listed state switches its own
		// overlay back on. A state missing from the list therefore leaves its overlay hidden.
		if (vo.states != null && vo.states.Count > 0) 
		{
			fire.gameObject.SetActive(false);
			safeMask.gameObject.SetActive (false);
			titleGroup.gameObject.SetActive (false);
			foreach (int state in vo.states)
			{
				CityStatesConstants cityState = (CityStatesConstants)state;
				switch(cityState)
				{
				case CityStatesConstants.PROTECT:
					safeMask.gameObject.SetActive(true);
					MapProxy.Instance.setMainTexture(safeMask.material, "Textures/Map/map_resourcesite_safety");
					safeMask.transform.localPosition = new Vector3 (4.4f, 2f, 1.2f);
					safeMask.transform.localScale = new Vector3 (256f, 1f, 256f);
					break;
				case CityStatesConstants.BURNING:
					fire.gameObject.SetActive(true);
					break;
				default:
					// States 6 to 23 map to throne titles 0 to 17, so state 9 gives title value 3.
					// If several title states are listed, the last one wins.
					if(state >= 6 && state <= 23)
					{
						titleGroup.gameObject.SetActive(true);
						title.SetThroneTitle((ThroneTitleType)(state - 6));
					}
					break;
				}
			}
		}else
		{
			titleGroup.gameObject.SetActive (false);
			fire.gameObject.SetActive(false);
			safeMask.gameObject.SetActive (false);
		}
	}

	public bool showName(MapTypeConstants mapType = MapTypeConstants.CITY)
	{
		bool show = false;
		// The name shows only for a city cell with a non-empty player name and a map type other
		// than NONE or MONSTER. Otherwise nothing changes and false is returned.
		if (mapType != MapTypeConstants.NONE && mapType != MapTypeConstants.MONSTER && vo != null && vo.playerName != null && vo.playerName.Length > 0 && vo.isCity)
		{
			lblName.gameObject.SetActive (true);
			if(vo.IsBySelfOccupy)
			{
				lblName.effectColor = NGUIText.ParseColor("061b12");
				lblName.color = NGUIText.ParseColor("d38d12");
			}else
			{
				lblName.effectColor = NGUIText.ParseColor("071B27");
				lblName.color = NGUIText.ParseColor("8fafc1");
			}
			if(vo.alliance_id > 0)
			{
				lblName.text = Utils.AddBrackets(vo.alliance_tag,vo.playerName);
				badge.SetBadge(new AllianceBadgeVO(vo.alliance_icon));
			}else
			{
				lblName.text = vo.playerName;
				badge.gameObject.SetActive(false);
			}

			// The point sprite is chosen by checking the player's own castle first, then the same
			// alliance, and falls back to the third sprite.
			if(vo.IsBySelfOccupy)
			{
				flag.spriteName = "common_green_p";
			}else if(vo.IsSameAlliance)
			{
				flag.spriteName = "common_blue_point";
			}else
			{
				flag.spriteName = "common_red_point";
			}
			show = true;
		}
		return show;
	}
	
	private void hideName()
	{
		lblName.gameObject.SetActive (false);
	}

	/// <summary>
	/// The offset is applied at once without animation. State 1 adds height to z, state 0 subtracts
	/// it, and any other state leaves the position unchanged.
	/// </summary>
	public override void Move(int state, float time = 0.3f, float height = 10f)
	{
		Vector3 tmp = transform.localPosition;
		if (state == 1) 
		{
			transform.localPosition = new Vector3(tmp.x, tmp.y, tmp.z + height);
		}
		else if (state == 0) 
		{
			transform.localPosition = new Vector3(tmp.x, tmp.y, tmp.z - height);
		}
	}
	
	public override void Hide ()
	{
		base.Hide();
		HideFlag ();
		fire.gameObject.SetActive (false);
		skin.material.mainTexture = null;
		if(kvkTag.gameObject.activeSelf)
		{
			kvkTag.gameObject.SetActive(false);
		}
		MapCache.Instance.DeSpawn( this.transform );
	}

	private void HideFlag()
	{
		hideName ();
		this.badge.gameObject.SetActive (false);
		this.safeMask.gameObject.SetActive (false);
		titleGroup.gameObject.SetActive (false);
	}
}
