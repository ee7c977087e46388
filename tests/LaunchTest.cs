using UnityEngine;
using Xunit;

public class LaunchTest : GameTest
{
	[Fact]
	public void DebugSceneStartsWithItsScriptAndData()
	{
		Load("debugscene");
		Assert.Equal("DebugScene", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindWithTag("GameController").GetComponent("DebugScene"));
		Assert.True(SaveDataManager.IsExistsSaveData());
		Assert.True(ConfigDataManager.IsExistsConfigData());
	}
}
