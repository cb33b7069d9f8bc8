/*
 * Plain serializable item record holding numeric ids, xp and a name.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Item {
	
	public int id,actionId,xp;
	public string name;

}
