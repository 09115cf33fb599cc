using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so that the tests never share the engine's static state at the same time.
public class GameTests {

	StringWriter output = new StringWriter();

	public GameTests(){

		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	[Fact]
	public void RightArrowShowsTheNextCar(){

		Scene.Load(1024, 768, 0);
		Scene.Command("click 924 68");
		Assert.Equal(1, CarParameters.carName);
		Assert.Equal(0.23f, GameObject.Find("Cube_TopSpeed").transform.localScale.x, 3);
		Assert.Equal("2.4", GameObject.Find("Text_NITROvalue").GetComponent<TextMesh>().text);
	}
}
