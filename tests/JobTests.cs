using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests : Play
{
	[Fact]
	public void Strike ()
	{
		Host.Run ("tap Play");
		Kill ();
		Kill ();
		Kill ();
	}
}
