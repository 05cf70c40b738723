/*
 * Checks that a bare object holding LoadExtendFile loads the menu, is removed, and the door opens
 * within a second.
 */
using GalaxyDefenseII;
using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
	[Fact]
	public void BootLoadsMenuAndTheDoorOpens ()
	{
		new GameObject ("boot").AddComponent<LoadExtendFile> ();
		Assert.Equal ("menu", Scene);
		Assert.Null (Find ("boot"));
		Host.Run (1);
		Assert.True (DoorControl.Instance.isDoneOpen);
		Assert.Empty (errors);
	}
}
