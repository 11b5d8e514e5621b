using UnityEngine;

/// <summary>
/// Each test starts on an empty scene, as a new level would.
/// </summary>
public abstract class EngineTest
{
	protected EngineTest()
	{
		Engine.Reset();
	}

	protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	protected static void Run(float seconds, float frame = 0.02f)
	{
		for (float t = frame / 2; t < seconds; t += frame)
			Engine.Frame(frame);
	}

	/// <summary>
	/// A trigger sphere with a tag, as the level's zones are.
	/// </summary>
	protected static GameObject Trigger(string tag, Vector3 position, float radius = 5)
	{
		GameObject go = Make(tag + "Trigger", position.x, position.y, position.z);
		go.tag = tag;
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.radius = radius;
		return go;
	}
}
