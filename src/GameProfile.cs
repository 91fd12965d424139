/*
 * Static holder that gives global access to one shared CProfilePlayersManager reference.
 */
using UnityEngine;

public static class GameProfile
{
	public static CProfilePlayersManager profileManager;
}
