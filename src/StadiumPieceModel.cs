/*
 * Holds the indices in a mesh's material array where StadiumGenerator and the picker preview place
 * the shared seat and crowd materials.
 */
using UnityEngine;

public class StadiumPieceModel : MonoBehaviour
{
    public int seatsMaterialSlot = 0;
    public int crowdMaterialSlot = 0;
}
