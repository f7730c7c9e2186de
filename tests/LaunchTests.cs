using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void SettingsAreSavedAndLoadedThroughEasySave()
	{
		Play.Fresh();
		GlobalVars.SoundLevel = 0.25f;
		GlobalVars.IsTabRevert = false;
		GlobalVars.instance.SaveParams();
		GlobalVars.SoundLevel = 1;
		GlobalVars.IsTabRevert = true;
		GlobalVars.instance.LoadParams();
		Assert.Equal(0.25f, GlobalVars.SoundLevel);
		Assert.False(GlobalVars.IsTabRevert);
	}
}
