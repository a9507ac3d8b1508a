/*
 * A Unity component whose constructor and drawing method have empty bodies.
 */
using UnityEngine;

internal class TrophyCabinetScreen : MonoBehaviour
{
	public TrophyCabinetScreen()
	{
	}

	public void drawTrophyCabinetScreen()
	{
	}
}
