/*
 * Plain serializable record of level progression numbers, with no behaviour of its own.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameProgression {
	
	public int levelNo, upgradeCriteria, storageCriteria;
	public int coinRegenOnline, coinRegenOffline;
}
