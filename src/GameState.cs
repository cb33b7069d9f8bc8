/*
 * Groups coin positions into lists keyed by string.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState{

	/// <summary>
	/// Starts null, so it must be assigned before use.
	/// </summary>
	public Dictionary<string, List<_mPosition>> coinPositionsDictionary;

}
