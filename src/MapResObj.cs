/*
 * Shows a resource cell on the map: tile scale and offset, texture, a gather flag, an alliance tag
 * and site widget, and a safe-zone mask. Show passes straight to the base class. The overridden
 * layout, path and texture hooks supply the per-type values, and DisplayTexture ends by calling
 * setStates. Awake and Hide switch the flag, tag and mask off, so a pooled object starts blank and
 * each Show turns on only what the cell needs.
 */
using SELSAVIO;
using GKClient;
using UnityEngine;

public class MapResObj : MapDataObj
{

    public UISprite flagSprite;

    public MeshRenderer safeMask;

    public GameObject alliace_tag;

    public MapAllianceSite alliance_site;

    public GameObject levelgroup;

	public MapResObj()
	{

	}

    public void Awake()
    {
        flagSprite.gameObject.SetActive(false);
        alliace_tag.gameObject.SetActive(false);
        safeMask.gameObject.SetActive(false);
    }

	public override void Show(MapCellVO vo, int moveState = -1)
	{
        base.Show(vo, moveState);
	}
    
    protected override void LayoutWithMove()
    {
        // Alliance sites, type 8 cells and ordinary resources each use their own tile scale and
        // level label scale.
        if (vo.isAllianceResourceSite)
        {//联盟野外资源点
            scale.x = scale.y = scale.z = 180;
            levelgroup.transform.localScale = new Vector3(0.006f, 0.006f, 0.006f);
        }
        else if (vo.obj_type == (int)MapTypeConstants.GOLD)
        {
            scale.x = scale.z = 256;
            levelgroup.transform.localScale = new Vector3(0.0044f, 0.0044f, 0.0044f);
        }
        else
        {//野外资源
            scale.x = 191;
            scale.z = 159.5f;
            levelgroup.transform.localScale = new Vector3(0.006f, 0.006f, 0.007f);
        }
        
        // Every resource type shares the same x offset of -1, unlike residence tiles, which use 6.
        pos.x = -1;

        // A tile shown mid-lift keeps its raised z; otherwise it is reset to resting depth.
        if (moveState != 1)
        {
            pos.z = 0.2f;
        }
    }
    	
    protected override void DisplayPath()
    {
        // Types without a case keep the previous tilePath, which on a pooled object may belong to
        // an earlier cell.
        switch ((MapTypeConstants)vo.obj_type)
        {
            case MapTypeConstants.FOOD:
                tilePath = "Textures/Map/map_food/map_food";
                break;
            case MapTypeConstants.WOOD:
                tilePath = "Textures/Map/map_wood/map_wood";
                break;
            case MapTypeConstants.STONE:
                tilePath = "Textures/Map/map_stone/map_stone";
                break;
            case MapTypeConstants.ORE:
                tilePath = "Textures/Map/map_ore/map_ore";
                break;
            case MapTypeConstants.GOLD:
                // Gold points at a single texture file rather than the folder-plus-name form used
                // by the other four resources.
                tilePath = "Textures/Map/map_gold";
                break;
        }

        // Checked after the switch, so a monster drop overrides the path for any resource type.
        if (vo.isMonsterDropRes)
        {//怪物掉落
            tilePath = "Textures/Map/mon_res";
        }
    }
    
    protected override void DisplayTexture()
    {
        if (vo.isAllianceResourceSite)
        {//联盟野外资源点
            // The material and the site widget are both chosen from the cell's obj_type.
            MapProxy.Instance.SetMapAllianceResMaterial(tile.material, (MapTypeConstants)vo.obj_type, true);
            alliance_site.ShowSite(vo.obj_type);
        }
        else if (vo.isMonsterDropRes || vo.obj_type == (int)MapTypeConstants.GOLD)
        {
            MapProxy.Instance.setMainTexture(tile.material, tilePath);
            // Offset 0 and scale 1 show the whole texture and clear any offset or scale the
            // material kept from an earlier cell shown by this pooled object.
            tile.material.mainTextureOffset = new Vector2(0, 0);
            tile.material.mainTextureScale = new Vector2(1, 1);
        }
        else
        {
            base.DisplayTexture();

            // Never true here, since type 8 was taken by the branch above.
            if (vo.obj_type == (int)MapTypeConstants.GOLD)
            {
                tile.material.mainTextureOffset = new Vector2(0, 0);
                tile.material.mainTextureScale = new Vector2(1, 1);
            }
        }

        // Flag colour follows the gatherer: self, same alliance, or other.
        if (vo.isResource && vo.IsOccupy)
        {
            flagSprite.gameObject.SetActive(true);
            if (vo.IsBySelfOccupy)
            {
                flagSprite.spriteName = "ico_gather_tip2";
            }
            else if (vo.IsSameAlliance)
            {
                flagSprite.spriteName = "ico_gather_tip1";
            }
            else
            {
                flagSprite.spriteName = "ico_gather_tip3";
            }
        }
        else
        {
            flagSprite.gameObject.SetActive(false);
        }
        
        // Set both ways, so a non-alliance cell clears a tag left on from an earlier cell.
        alliace_tag.gameObject.SetActive(vo.isAllianceResourceSite);

        // Runs on every Show, so the mask is worked out again for each cell.
        setStates();
    }

    public void setStates()
    {
        // A null or empty state list hides the mask.
        if (vo.states != null && vo.states.Count > 0)
        {

            // Hidden before the loop, so a list without state 2 clears a mask left from earlier;
            // several 2 entries just repeat the same setup.
            safeMask.gameObject.SetActive(false);
            // State 2 marks a safe zone; other states leave the mask hidden.
            foreach (int state in vo.states)
            {
                if (state == 2)
                {
                    safeMask.gameObject.SetActive(true);

                    MapProxy.Instance.setMainTexture(safeMask.material, "Textures/Map/map_resourcesite_safety");
                    // Fixed placement and scale, independent of the tile's own layout.
                    safeMask.transform.localPosition = new Vector3(4.4f, 2f, 1.2f);
                    safeMask.transform.localScale = new Vector3(220,1f,220);
                }
            }
        }
        else
        {
            safeMask.gameObject.SetActive(false);
        }

    }

    public override void Hide()
    {
        // The base Hide runs before the extras are cleared, so the object is inactive while its
        // child widgets are switched off.
        base.Hide();

        flagSprite.gameObject.SetActive(false);
        safeMask.gameObject.SetActive(false);

        alliace_tag.gameObject.SetActive(false);

        alliance_site.Hide();
    }
}
