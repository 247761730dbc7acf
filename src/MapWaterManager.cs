/*
 * Keeps a grid of water tile clones under the camera and scrolls it without end by recycling
 * border rows and columns. play builds the grid once, sized from the tile's scale and a 1334 by
 * 750 screen times ScaleMax; Init places the manager at the camera and centres the tiles on it;
 * updateWaterPosition tests grid corners and edge midpoints against the viewport and moves the far
 * row or column to the side now in view. waterTransforms keeps row 0 at the largest z and column 0
 * at the smallest x. Init and updateWaterPosition read it, so play must run first.
 */
using UnityEngine;


public class MapWaterManager:MonoBehaviour {
	
	public Camera curCamera;
	public GameObject waterItem;

	private Transform[,] waterTransforms;
	private int row ;
	private int col;

	/// <summary>
	/// Defaults only; play overwrites both with the water tile's local x and z scale, truncated to
	/// int.
	/// </summary>
	private int WIDTH = 800; //宽度是X
	private int HEIGHT = 800; //长度是Z

	public void play (float ScaleMax) {
		// Returns once the grid exists, so a ScaleMax given to later calls is ignored.
		if (waterTransforms != null) return;
		WIDTH = (int)waterItem.transform.localScale.x;
		HEIGHT = (int)waterItem.transform.localScale.z;
        int screenWidth = 1334;
        int screenHeight = 750;
		// Tiles to cover the scaled width, then one more: for a positive WIDTH, ceil(n) - 1 tiles
		// are always shorter than n tiles, so the check always adds one; e.g. ScaleMax 1 and WIDTH
		// 800 give ceil(1.6675) = 2, then 3, and rows give ceil(0.9375) = 1, then 2.
		col = Mathf.CeilToInt(screenWidth * ScaleMax / WIDTH);
		if (((col - 1) * WIDTH) < screenWidth*ScaleMax) col += 1;
		row = Mathf.CeilToInt (screenHeight*ScaleMax / HEIGHT);
		if (((row - 1) * HEIGHT) < screenHeight*ScaleMax) row +=1 ;
		waterTransforms = new Transform[row,col];
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col; j++)
            {
                Transform trans = GameObject.Instantiate(waterItem).transform;
                // Parented to the manager so Init can place tiles by local position and
                // InitPosition moves them all together.
                trans.parent = this.transform;
                trans.localRotation = Quaternion.identity;
                // Names follow the index i * col + j shown in the sketch above Init; recycling
                // later reorders the array but never renames tiles.
                trans.gameObject.name = (i*col+j).ToString();
                trans.gameObject.SetActive(true);
                waterTransforms[i, j] = trans;
            }
        }
	}

	public void stop () {
	}

	// 位置是从左往右以及从上到下，如下
	/*	0	1	2	3	4	5	6	7
		8   ..  ..  ..  ..  ..  ..
		  ..    ..  ..  ..  ..  .. */
	public void Init () {//进入场景的初始化
		// Centres the grid on the manager; e.g. 2 rows and 3 columns of 800 give z 400 and -400
		// and x -800, 0 and 800.
		InitPosition (); //把start位置设置到相机的位置上
        float x;
        float z = (row - 1) / 2f * HEIGHT;
        for (int i = 0; i < row; i++)
        {
            x = -(col - 1) / 2f * WIDTH;
            for (int j = 0; j < col; j++)
            {
                Vector3 v = waterTransforms[i, j].localPosition;
                v.x = x;
                v.z = z;
                waterTransforms[i, j].localPosition = v;
                x += WIDTH;
            }
            z -= HEIGHT;
        }
	}

	public void InitPosition () {
		Vector3 startV3 = curCamera.transform.position;
		startV3.y = -8; // 为了让水动效不出现在屏幕上  插入到地底下
		transform.position = startV3;
	}

	public void Goto () {//滚动以后或者游戏回来重新初始化
		Init ();
	}

	// 移动

	public void updateWaterPosition () {
        // Recycles at most one row and one column per call. Corners come first: a visible top-left
        // corner means the grid's top and left borders are on screen, so the bottom row moves to
        // the top and the right column to the left, and the other corners do the mirror moves.
        // Only with no corner visible are the top, left, right and bottom midpoints tried, each
        // moving a single row or column; if none is visible nothing moves.
        Rect rect = curCamera.rect;
        Vector3 leftTop = leftTopPosition();
        Vector3 rightTop = rightTopPosition();
        Vector3 leftBottom = leftBottomPosition();
        Vector3 rightBottom = rightBottomPosition();
        Vector3 viewPort = curCamera.WorldToViewportPoint(leftTop);

        bool isPosInRect = this.isPosInRect(viewPort, rect);
        if (isPosInRect)
        {
            bottomToTop();
            rightToLeft();
        }
        else
        {
            Vector3 viewPort1 = curCamera.WorldToViewportPoint(rightTop);
            bool isPosInRect1 = this.isPosInRect(viewPort1, rect);
            if (isPosInRect1)
            {
                bottomToTop();
                leftToRight();
            }
            else
            {
                Vector3 viewPort2 = curCamera.WorldToViewportPoint(leftBottom);
                bool isPosInRect2 = this.isPosInRect(viewPort2, rect);

                if (isPosInRect2)
                {
                    topToBottom();
                    rightToLeft();
                }
                else
                {
                    Vector3 viewPort3 = curCamera.WorldToViewportPoint(rightBottom);
                    bool isPosInRect3 = this.isPosInRect(viewPort3, rect);
                    if (isPosInRect3)
                    {
                        topToBottom();
                        leftToRight();
                    }
                    else
                    {
                        //检测中心点与左上点纵坐标相同的点
                        Vector3 center = curCamera.transform.position;
                        // Midpoints take the camera's x or z for the other axis and y 0, like the
                        // corner points.
                        Vector3 topMiddle = new Vector3(center.x, 0, leftTop.z);
                        Vector3 viewPort4 = curCamera.WorldToViewportPoint(topMiddle);
                        bool isPosInRect4 = this.isPosInRect(viewPort4, rect);
                        if (isPosInRect4)
                        {
                            bottomToTop();
                        }
                        else
                        {
                            //横坐标相同
                            Vector3 leftMiddle = new Vector3(leftTop.x, 0, center.z);
                            Vector3 viewPort5 = curCamera.WorldToViewportPoint(leftMiddle);
                            bool isPosInRect5 = this.isPosInRect(viewPort5, rect);
                            if (isPosInRect5)
                            {
                                rightToLeft();
                            }
                            else
                            {
                                Vector3 rightMiddle = new Vector3(rightTop.x, 0, center.z);
                                Vector3 viewPort6 = curCamera.WorldToViewportPoint(rightMiddle);
                                bool isPosInRect6 = this.isPosInRect(viewPort6, rect);
                                if (isPosInRect6)
                                {
                                    leftToRight();
                                }
                                else
                                {
                                    Vector3 bottomMiddle = new Vector3(center.x, 0, leftBottom.z);
                                    Vector3 viewPort7 = curCamera.WorldToViewportPoint(bottomMiddle);
                                    bool isPosInRect7 = this.isPosInRect(viewPort7, rect);
                                    if (isPosInRect7)
                                    {
                                        topToBottom();
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
		
	}

	/// <summary>
	/// Outer corner of whatever tile is now at [0, 0]: its world position moved half a tile left
	/// and half a tile up in z; WIDTH &gt;&gt; 1 halves as an integer, e.g. 800 gives 400.
	/// </summary>
	private Vector3 leftTopPosition () {
        Vector3 v = waterTransforms[0, 0].position;
        v.x -= WIDTH >> 1;
        v.y = 0;
        v.z += HEIGHT >> 1;
		return v;
	}

	private Vector3 rightTopPosition () {
        Vector3 v = waterTransforms[0, col - 1].position;
        v.x += WIDTH >> 1;
        v.y = 0;
        v.z += HEIGHT >> 1;
		return v;
	}

	private Vector3 leftBottomPosition () {
        Vector3 v = waterTransforms[row - 1, 0].position;
        v.x -= WIDTH >> 1;
        v.y = 0;
        v.z -= HEIGHT >> 1;
		return v;
	}	
	
	private Vector3 rightBottomPosition () {
        Vector3 v = waterTransforms[row - 1, col - 1].position;
        v.x += WIDTH >> 1;
        v.y = 0;
        v.z -= HEIGHT >> 1;
		return v;
	}

	/// <summary>
	/// Strict bounds, so a point exactly on the viewport border counts as outside; depth is not
	/// checked.
	/// </summary>
	private bool isPosInRect (Vector3 position, Rect rect) {
		return position.x > rect.xMin && position.x < rect.xMax && position.y > rect.yMin && position.y < rect.yMax;
	}

	/// <summary>
	/// Saves the bottom row, shifts the other rows down one slot, puts the saved row in slot 0 and
	/// lifts it by the full grid height; e.g. 2 rows of 800 add 1600, taking z -400 to 1200, one
	/// tile above the old top row at 400.
	/// </summary>
	private void bottomToTop () {
        Transform[] temp = new Transform[col];
        for (int i = 0; i < col; i++)
        {
            temp[i] = waterTransforms[row - 1, i];
        }
        for (int i = row - 1; i > 0; i--)
        {
            for (int j = 0; j < col; j++) 
            {
                waterTransforms[i, j] = waterTransforms[i - 1, j];
            }
        }
        for (int i = 0; i < col; i++)
        {
            waterTransforms[0, i] = temp[i];
            Vector3 position = waterTransforms[0, i].position;
            position.z += HEIGHT * row;
            waterTransforms[0, i].position = position;
        }
	}
	
	/// <summary>
	/// Mirror of bottomToTop: row 0 goes to the last slot and drops by HEIGHT * row.
	/// </summary>
	private void topToBottom () {
        Transform[] temp = new Transform[col];
        for (int i = 0; i < col; i++)
        {
            temp[i] = waterTransforms[0, i];
        }
        for (int i = 0; i < row - 1; i++)
        {
            for (int j = 0; j < col; j++)
            {
                waterTransforms[i, j] = waterTransforms[i + 1, j];
            }
        }
        for (int i = 0; i < col; i++)
        {
            waterTransforms[row - 1, i] = temp[i];
            Vector3 position = waterTransforms[row - 1, i].position;
            position.z -= HEIGHT * row;
            waterTransforms[row - 1, i].position = position;
        }
	}

	/// <summary>
	/// Moves the right column to slot 0 and left by WIDTH * col; e.g. 3 columns of 800 shift it
	/// 2400, from x 800 to -1600, one tile left of the old left column at -800.
	/// </summary>
	private void rightToLeft () {
        Transform[] temp = new Transform[row];
        for (int i = 0; i < row; i++)
        {
            temp[i] = waterTransforms[i, col - 1];
        }
        for (int i = 0; i < row; i++)
        {
            for (int j = col - 1; j > 0; j--)
            {
                waterTransforms[i, j] = waterTransforms[i, j-1];
            }
        }
        for (int i = 0; i < row; i++)
        {
            waterTransforms[i, 0] = temp[i];
            Vector3 position = waterTransforms[i, 0].position;
            position.x -= WIDTH * col;
            waterTransforms[i, 0].position = position;
        }
	}
	
	/// <summary>
	/// Mirror of rightToLeft: column 0 goes to the last slot and moves right by WIDTH * col.
	/// </summary>
	private void leftToRight () {
        Transform[] temp = new Transform[row];
        for (int i = 0; i < row; i++)
        {
            temp[i] = waterTransforms[i, 0];
        }
        for (int i = 0; i < row; i++)
        {
            for (int j = 0; j < col - 1; j++)
            {
                waterTransforms[i, j] = waterTransforms[i, j + 1];
            }
        }
        for (int i = 0; i < row; i++)
        {
            waterTransforms[i, col - 1] = temp[i];
            Vector3 position = waterTransforms[i, col - 1].position;
            position.x += WIDTH * col;
            waterTransforms[i, col - 1].position = position;
        }
	}
}
