/*
 * Three enemy affiliations, Human, Magic and Undead, with default underlying values 0 to 2.
 */
using UnityEngine;


public enum EnemyAffiliation
{
	Human,
	Magic,
	Undead
};
