using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class VipTests
{
	[Fact]
	public void LevelTableIsReadAsTheGameReadsIt()
	{
		new GameObject("Items").AddComponent<ItemManager>();
		VipLevelMessage second = new VipLevelMessage { level = 2, time = 30, Daily_Props_Str = "1_500,3_2", Act_Attributes_Str = "0_5,1_6,2_7", Show_Attributes_Str = "a#b" };
		VipLevelMessage first = new VipLevelMessage { level = 1, Daily_Props_Str = "4_1", Act_Attributes_Str = "2_9", Show_Attributes_Str = "c" };
		second.analyzeData();
		first.analyzeData();
		Assert.Equal("item_magnet", second.getVipProps()[1].spriteName);
		Assert.Equal(2, second.getVipProps()[1].Count);
		Assert.Equal(new[] { "a", "b" }, second.getVipShowAttrs());
		Assert.Equal("5 6 7", second.getCoinAdd() + " " + second.getScoreAdd() + " " + second.getPropTimeAdd());
		Assert.Equal("30天", new VIPPanelShowMessage(second).time);
		Assert.Equal("终身", new VIPPanelShowMessage(first).time);
		List<VipLevelMessage> levels = new List<VipLevelMessage> { second, first };
		levels.Sort();
		Assert.Same(first, levels[0]);
	}
}
