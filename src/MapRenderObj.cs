/*
 * Base for a map cell drawn as a textured tile mesh. Show activates the object, stores the cell
 * data and move state, then runs Layout and Display in that order. Layout copies the tile's scale
 * and position into fields so subclasses can change them in LayoutWithMove before they are written
 * back. Display names the tile, has the subclass set tilePath, then picks the material: resource
 * types get a resource material, and everything else gets the texture at tilePath.
 */
using SELSAVIO;
using GKClient;
using UnityEngine;

public abstract class MapRenderObj : MonoBehaviour, IMapBaseObj, IMoveObj
{

    public MeshRenderer tile;
    public MapCoord coord;

    public const string SHADER_NAME = "Mobile/Transparent/Vertex Color";

	#region local var
	protected MapCellVO vo;
	protected string tilePath;
    protected int moveState;
    protected Vector3 scale;
    protected Vector3 pos;
	#endregion
	
	#region public function
	public virtual void Show(MapCellVO vo, int moveState=-1)
	{
        gameObject.SetActive(true);
        this.moveState = moveState;
		this.vo = vo;
		Layout ();
		Display ();
	}
	#endregion
	
	#region private function	
    
    /// <summary>
    /// Resets the rotation, then round-trips scale and position through the fields so
    /// LayoutWithMove overrides only need to edit scale and pos.
    /// </summary>
    protected virtual void Layout()
    {
        tile.transform.localRotation = Quaternion.Euler(Vector3.zero);
        scale = tile.transform.localScale;
        pos = tile.transform.localPosition;
        LayoutWithMove();
        tile.transform.localScale = scale;
        tile.transform.localPosition = pos;
    }

    protected virtual void LayoutWithMove()
    {

    }
    
    protected virtual void Display()
    {
        DisplayName();
        // DisplayPath must set tilePath before DisplayTexture reads it.
        DisplayPath();
        DisplayTexture();
    }
    
    protected virtual void DisplayName()
    {
        tile.name = vo.type.ToString();
    }
    
    protected abstract void DisplayPath();
    
    //设置贴图
    protected virtual void DisplayTexture()
    {
        MapTypeConstants type = MapProxy.Instance.getMapTypeConstantsbyPath(tilePath);
        if (type == MapTypeConstants.RESIDE ||
            type == MapTypeConstants.WOOD ||
            type == MapTypeConstants.FOOD ||
            type == MapTypeConstants.STONE ||
            type == MapTypeConstants.ORE)
        {//如果是野外资源
            MapProxy.Instance.setMapResMaterial(tile.material, type, true);
        }
        else
        {
            MapProxy.Instance.setMainTexture(tile.material, tilePath);
        }
    }
    
    //设置材质颜色
    public virtual void UpdateColor(Color color)
    {
        tile.material.color = color;
    }
    	
    #endregion
	
	#region IMapBaseObj

	public virtual void Hide()
	{
        // The comparison uses Unity's overloaded equality, so a destroyed component is skipped
        // instead of throwing.
        if (this != null && this.gameObject != null)
        {
            gameObject.SetActive(false);
        }
	}
	#endregion

    #region IMoveObj
    
    /// <summary>
    /// Each call shifts the tile from its current z, so states 1 and 0 must pair up to restore the
    /// tile; other states are ignored.
    /// </summary>
    public virtual void Move(int state, float time = 0.3f, float height = 10f)
    {
        Vector3 pos = tile.transform.localPosition;
        
        if (state == 1)
        {
            tile.transform.localPosition = new Vector3(pos.x, pos.y, pos.z + height);
        }
        else if (state == 0)
        {
            tile.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - height);
        }
    }
    #endregion

}
