// Shared steps and level props (civilians, walls, explosives) for the level tests, made of the game's components.
using UnityEngine;

public abstract class PlayTest : GameTest
{
	protected static GameObject OpenLevel(int n)
	{
		Constant.CURRENT_LEVEL = n;
		Open("lvl" + n);
		return Find("Enemy1");
	}

	protected static GameObject[] Shots(string tag = "Bullet") { return GameObject.FindGameObjectsWithTag(tag); }

	// The fire button pressed: the newest shot of that tag.
	protected static GameObject Fire(string tag = "Bullet")
	{
		Tap(Find("btnFire"));
		GameObject[] shots = Shots(tag);
		return shots.Length > 0 ? shots[shots.Length - 1] : null;
	}

	protected static bool Hit(GameObject a, GameObject b) { return Host.Contact(a, b, b.transform.position); }

	protected static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	protected static bool Shown(string name) { return Find(name) != null; }

	protected static PlayerControlScript Gun() { return Find("topCenter").GetComponent<PlayerControlScript>(); }

	protected static GameObject Body(string name, string tag, float x = 0, float y = 0, GameObject parent = null)
	{
		GameObject go = Scenes.Make(name, parent, x, y, tag);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	// A civilian as the levels hold one: its puppet, and a ragdoll whose body and head are its parts.
	protected static Civilian Civilian(string name, float x)
	{
		GameObject go = Body(name, "Civilian", x, -150);
		GameObject puppet = Scenes.Make("t1", go);
		puppet.AddComponent<Puppet2D_GlobalControl>();
		GameObject ragdoll = Scenes.Make("ragdoll", go, 0, 0, null, false);
		Civilian civilian = go.AddComponent<Civilian>();
		civilian.animatedEnemy = Scenes.Make("civilian", puppet);
		civilian.ragdoll = ragdoll;
		civilian.blast = Scenes.Make("blast", go, 0, 0, null, false);
		civilian.Chair = Scenes.Make("chair", null, x, -150, null, false);
		Body("body", null, 0, 0, ragdoll).AddComponent<CivilianBodyPart>().civilian = civilian;
		GameObject head = Body("head", null, 0, 40, ragdoll);
		head.AddComponent<DistanceJoint2D>();
		head.AddComponent<CivilianHead>().civilian = civilian;
		return civilian;
	}

	// A blast zone, off until its explosive goes.
	protected static Explosive Blast(GameObject parent)
	{
		GameObject go = Scenes.Make("explosive", parent, 0, 0, null, false);
		go.AddComponent<CircleCollider2D>().radius = 0f;
		Explosive blast = go.AddComponent<Explosive>();
		blast.rediousOfImpact = 100f;
		blast.delayBeforeExplode = 0.2f;
		blast.explodeTime = 0.5f;
		return blast;
	}
}
