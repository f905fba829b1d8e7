using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, in the order of the design's list.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Launch_SavesLevelOneShowsMenuAndStartsServices_ThenResumes()
    {
        Assert.Equal("Level 1", Gm.mmLevel.text);
        Assert.Contains("Level=1", Prefs);
        Assert.True(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("[Analytics] event game / start / startLabel / 0", Output);
        Assert.True(AdColony.IsVideoAvailable("YOUR_ADCOLONY_ZONE_ID"));
        Assert.Contains("[MobileAds] banner YOUR_BANNER_AD_UNIT_ID shown", Output);

        Launch("Level=7", "Sound=1");
        Assert.Equal("Level 7", Gm.mmLevel.text);
        Assert.False(Find("SoundManager").GetComponent<AudioSource>().isPlaying);
        Assert.True(Ui.soundIMGClosed.activeSelf);
    }
}
