/*
 * Shows a monster as a tower mesh: adding switches the tower renderer on, removal starts
 * ReadyRemoveMonster and hides the progress display, and DestroyMonster switches the tower off and
 * returns the transform to MapCache.
 */
using UnityEngine;
using GKClient;

public class MapTowerObj : MapMonsterObj, IMapBaseObj, IMoveObj
{
    //高塔
    public MeshRenderer tower;

    //显示怪物
    protected override void initAddMonster ()
	{
		base.initAddMonster ();
	}

	protected override void AddMonster() {
        tower.gameObject.SetActive(true);
	}

	//移除显示
	protected override void RemoveMoster(bool isForce){

		//删除处理
		ReadyRemoveMonster(isForce);
		hideMonsterProgress ();
	}

	protected override void DestroyMonster(){
        tower.gameObject.SetActive(false);
		MapCache.Instance.DeSpawn (transform);
	}

	public override void SetMonsterState(int startX, int startY, int state){
    }

    /// <summary>
    /// Shifts the tower along local z from where it is: state 1 adds height, state 0 subtracts it,
    /// other states do nothing.
    /// </summary>
    public override void Move(int state, float time = 0.3f, float height = 10f) {
        Vector3 pos = this.tower.transform.localPosition;
        if (state == 1) {
            this.tower.transform.localPosition = new Vector3(pos.x,pos.y,pos.z + height);
        } else if (state == 0) {
            this.tower.transform.localPosition = new Vector3(pos.x, pos.y, pos.z - height);
        }
    }
}
