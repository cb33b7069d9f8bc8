/*
 * Holds a 3D point and copies its x, y and z into a new dictionary under those letter keys.
 */
using System.Collections.Generic;

public class _mPosition {

	public float x;
	public float y;
	public float z;

	public Dictionary<string, float> ToDictionary() {
		Dictionary <string, float> dict = new Dictionary<string, float>();
		dict.Add("x", x);
		dict.Add("y", y);
		dict.Add("z", z);
		return dict;
	}
}
