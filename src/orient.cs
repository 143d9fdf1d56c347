/*
 * Nine named values; as an enum, DEFLT is 0 and FILL is 8.
 */
using UnityEngine;


public enum orient {
	
	DEFLT, TOPL, TOPC, TOPR, CENT, BOTL, BOTC, BOTR, FILL
	
}
