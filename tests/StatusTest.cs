// Status (job 8): the saved character's name, subject levels and percents (ParameterGraph), skill name and text.
using UnityEngine;
using Xunit;

public class StatusTest : GameTest
{
	[Fact]
	public void TheStatusScreenShowsTheSavedLevelsAndSkill()
	{
		EnsureBundles();
		QuizResultTest.Save(3, 2, 5, 100);   // skill 6; 100 of 250
		QuizResultTest.Save(3, 4, 20, 0);    // max level
		GameController.NextSceneName = null;
		Load("Status");
		Assert.Equal(new[] { "マリン", "タイムリカバー", "制限時間を\n最初にもどす" }, new[] { Text("character_name"), Text("skill_name"), Text("skill_text") });
		Assert.Equal(new[] { "1", "5", "1", "20" }, new[] { Text("level_text_1"), Text("level_text_2"), Text("level_text_3"), Text("level_text_4") });
		Assert.Equal(new[] { "0", "40", "100" }, new[] { Text("per_text_1"), Text("per_text_2"), Text("per_text_4") });
		Assert.Equal(0.4f, GameObject.Find("bar_2").transform.localScale.x, 3);
		Tap("home");
		Assert.Equal("home", GameController.NextSceneName);
	}
}
