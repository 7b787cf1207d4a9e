using System.Linq;
using UnityEngine;
using Xunit;
using ZalveTec.Systems;

public class GameplayTests
{
	[Fact]
	public void Job1_Start()
	{
		Play.Start();
		Assert.NotNull(Object.FindObjectOfType<SystemManager>());
	}
}
