using UnityEngine;
using static Play.Make;

namespace Play
{
	/// <summary>The tween demo scenes: three cubes along x handed to the demo behaviour.</summary>
	static partial class Scenes
	{
		static void TweenChain() { Obj("TweenChain").AddComponent<TweenChainGUI>().cubes = Cubes(); }

		static void TweenFlow() { Obj("TweenFlow").AddComponent<TweenFlowGUI>().cubes = Cubes(); }

		static Transform[] Cubes()
		{
			var cubes = new Transform[3];
			for (int i = 0; i < cubes.Length; i++)
			{
				GameObject cube = Obj("Cube" + (i + 1), null, i * 3 - 3);
				Look(cube, "Cube").material.SetColor("_Color", Color.white);
				cubes[i] = cube.transform;
			}
			return cubes;
		}
	}
}
