// Plain stand-ins for the GUI animator (GEAnim, eGUIMove), the energy bar (EnergyBar) and SmoothRandom plug-ins.
using System;
using UnityEngine;

public enum eGUIMove
{
	SelfAndChildren
}

/// <summary>Keeps whether the element was last moved in or out; there is no animation.</summary>
public class GEAnim : MonoBehaviour
{
	public bool movedIn = true;

	public void MoveIn (eGUIMove move)
	{
		movedIn = true;
	}

	public void MoveOut (eGUIMove move)
	{
		movedIn = false;
	}
}

public class EnergyBar : MonoBehaviour
{
	public float valueF;

	public void SetValueF (float value)
	{
		valueF = Math.Clamp (value, 0, 1);
	}
}

public static class SmoothRandom
{
	/// <summary>A smooth noise vector in -1..1 that changes with time and speed.</summary>
	public static Vector3 GetVector3 (float speed)
	{
		double t = Time.time * speed * 0.01;
		return new Vector3 (Noise (t, 0), Noise (t, 5), Noise (t, 9));
	}

	static float Noise (double t, double seed)
	{
		return (float)(0.6 * Math.Sin (t * 1.3 + seed) + 0.4 * Math.Sin (t * 2.9 + seed * 2));
	}
}
