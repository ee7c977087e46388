using System.Linq;
using UnityEngine;
using Xunit;

public class TextsTest : GameTest
{
	[Fact]
	public void HelpTopicsPolicyPagesAndSkillTextsRead()
	{
		// as Help: six titles, five topic bodies, the policy in pages
		string[] titles = Enumerable.Range(0, 6).Select(HelpMsg.GetHelpTitle).ToArray();
		Assert.Equal(6, titles.Distinct().Count());
		Assert.Equal("プライバシーポリシー", titles[5]);
		for (int i = 0; i < 5; i++)
		{
			string body = HelpMsg.GetContent(i);
			Assert.Contains("\n", body);
			Assert.DoesNotContain("//", body);
		}
		Assert.Equal(3, HelpMsg.GetPolicyMaxPage());
		Assert.Equal("（プライバシーポリシーの本文\n１ページ目）", HelpMsg.GetPolicyContentByPageNum(0));
		Assert.Equal("（本文３ページ目）", HelpMsg.GetPolicyContentByPageNum(2));

		// as Status: every character's skill has a name and a description
		CharacterMaster.InitCharacterMaster();
		foreach (CharacterMasterInfo m in CharacterMaster.m_character)
		{
			Assert.NotEmpty(SkillMsg.GetSkillName((int)m.skill_id));
			Assert.NotEmpty(SkillMsg.GetSkillDescription((int)m.skill_id));
		}
		Assert.Equal("タイムストップ", SkillMsg.GetSkillName(2));
		Assert.Equal("制限時間が止まる", SkillMsg.GetSkillDescription(2));

		// a text ending in a line break
		TextMsgManager.ReadTextAsset(new TextAsset("LastLine:a//b\n"));
		Assert.Equal("a\nb", TextMsgManager.GetContent("LastLine"));
	}
}
