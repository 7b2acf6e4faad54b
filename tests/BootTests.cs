/*
 * Checks that boot draws the splash in BufferScene for one frame, then loads MainMenu without
 * errors.
 */
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootShowsTheSplashThenLoadsTheMainMenu ()
	{
		Play.Start ();
		Host.Frames (1);
		Assert.Equal ("BufferScene", Application.loadedLevelName);
		Assert.Contains (GUI.drawn, e => e.texture == "splash");
		Host.Frames (1);
		Assert.Equal ("MainMenu", Application.loadedLevelName);
		Assert.Empty (Play.Errors);
	}
}
