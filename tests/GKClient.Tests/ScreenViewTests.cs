using System.Linq;
using UnityEngine;
using Xunit;

// Joins of the screens that only their view files give, from the host's start.
public class ScreenViewTests : GameStart
{
	public ScreenViewTests()
	{
		Start();
		GKFrameManager.Instance.Hide("payment_dialog");
	}

	// The gem fuse's slot buttons are named by their slot; a material's combine hides them.
	[Fact]
	public void TheFusesSlotButtonsEmptyAndFillTheClickedSlotAndTheFuseSendsTheFilledCount()
	{
		GKFrameManager.Instance.Show("storagebox_dialog", "storagebox_content");
		session.Execute("tap btnGem");
		session.Execute("tap 60101");
		MaterialsCombineView fuse = UnityEngine.Object.FindObjectOfType<MaterialsCombineView>();
		session.Execute("tap 0");
		Assert.False(fuse.cellBg[0].gameObject.activeSelf);
		session.Execute("tap 3");
		Assert.True(fuse.cellBg[3].gameObject.activeSelf);
		session.Execute("tap 1");
		session.Execute("tap btnFreeCombine");
		Assert.True(Engine.RunUntil(() => fuse.gridcells[0].lblCount.text == "1", 30));
		Assert.Equal(2, (int)Sent(13506).Single()["body"]["count"]);

		GKFrameManager.Instance.Show("storagebox_dialog", "storagebox_content");
		session.Execute("tap 12");
		MaterialsCombineView combine = GameObject.Find("combineViewTemp(Clone)").GetComponent<MaterialsCombineView>();
		Assert.False(combine.objAdd.activeInHierarchy || combine.objSub.activeInHierarchy);
		Assert.Empty(errors);
	}
}
