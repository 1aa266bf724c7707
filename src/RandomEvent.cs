/*
 * Serializable record of one random event: its time, the stat it affects, its effect size, its
 * name and a shown flag.
 */
using System;
using UnityEngine;

[Serializable]
public class RandomEvent
{
	public DateTime dateTime;
	public Simulation.ParamType type;
	public double effect;
	public string name;
	public bool showed = false;
}
