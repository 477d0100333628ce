/*
 * Checks the menu's level grid scrolling. The arrow objects get OnClick messages, and the tests
 * read the grid's x position, the page index in LevelScrollButtons.currentState1, which arrows
 * exist and the size and rect of the viewport camera.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	/// <summary>
	/// Find returns null for a hidden arrow, so clicking one throws here.
	/// </summary>
	static void Click(string arrow) { Find(arrow).SendMessage("OnClick"); }

	[Fact]
	public void TheArrowsScrollTheGridByPagesAndShowOrHideThemselves()
	{
		Scenes.Load(Constants.SCENE_MENU);
		Assert.Null(Find("ArrowPrevious"));
		Click("ArrowNext");
		Run(1);
		Assert.NotNull(Find("ArrowPrevious"));
		Click("ArrowNext");
		Run(1);
		// Each page moves the grid 2.75 units left: page 1 is at -2.75 and page 2 at -5.5.
		Assert.Equal(-5.5f, Find("Grid").transform.position.x, 3);
		Assert.Equal(2, LevelScrollButtons.currentState1);
		Assert.Null(Find("ArrowNext"));
		Click("ArrowPrevious");
		Run(1);
		Assert.Equal(-2.75f, Find("Grid").transform.position.x, 3);
		Assert.Equal(1, LevelScrollButtons.currentState1);
	}

	[Fact]
	public void ThePageStaysWithin0To2()
	{
		Scenes.Load(Constants.SCENE_MENU);
		Click("ArrowNext");
		Run(1);
		Click("ArrowNext");
		// Two clicks in the same frame past the last page still leave the page at 2.
		Click("ArrowNext");
		Run(1);
		Assert.Equal(2, LevelScrollButtons.currentState1);
		Click("ArrowPrevious");
		Run(1);
		Click("ArrowPrevious");
		Click("ArrowPrevious");
		Run(1);
		Assert.Equal(0, LevelScrollButtons.currentState1);
	}

	[Fact]
	public void TheViewportCameraFitsItsRectAndSizeToTheCorners()
	{
		Scenes.Load(Constants.SCENE_MENU);
		Camera viewport = Find("Viewport Camera").camera;
		// The rect covers the middle 37.5% of the width and the middle half of the height.
		Assert.Equal(new Rect(0.3125f, 0.25f, 0.375f, 0.5f), viewport.rect);
		Assert.Equal(0.5f, viewport.orthographicSize);
	}
}
