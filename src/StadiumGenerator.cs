/*
 * Builds the 3D stadium from StadiumPiece data. GenerateStadium takes the managed club's live
 * pieces or sets up another club's, makes fresh seat and crowd materials coloured from the club's
 * home colour, and creates one prefab per piece under the child whose index matches the piece's
 * location. The seat, crowd and pitch materials are static, so the picker preview in
 * StadiumBuilderModel reuses whatever the last generation built. GeneratePiece chooses between
 * construction models and finished stand or corner models, and SetPitchPattern sets the grass
 * texture.
 */
using UnityEngine;

public class StadiumGenerator : MonoBehaviour
{

    private StadiumPiece[] currentPieces;
    private GameObject[] pieceObjects;
    /// <summary>
    /// Lets repeated calls skip the work until forceRegenerate is passed.
    /// </summary>
    private bool generated;

    public static Material seatsMaterial;
    public static Material crowdMaterial;
    public static Material pitchMaterial;
    private bool isMatch;
    public void GenerateStadium(int clubID, bool showCrowd = false, bool forceRegenerate = false)
    {
        if (!generated || forceRegenerate)
        {
            bool isYourStadium = false;
            StadiumPiece[] pieces;
            // The managed club uses the live array held by the game instance, while other clubs
            // get pieces built by Stadium.SetupStadium.
            if (clubID == Game.instance.ManagedClub[Game.instance.g_currUser].ClubID)
            {
                pieces = Game.instance.g_StadiumPieces;
                isYourStadium = true;

            }
            else
            {
                pieces = Stadium.SetupStadium(clubID, false);
            }

            // The object array is sized only on the first build; later builds destroy the previous
            // objects before creating new ones.
            if (pieceObjects == null)
            {
                pieceObjects = new GameObject[pieces.Length];
            }
            else
            {
                for (int i = 0; i < pieceObjects.Length; i++)
                {
                    Destroy(pieceObjects[i]);
                }
            }

            // New material instances are made on each build, so changing their colours leaves the
            // loaded assets untouched.
            seatsMaterial = new Material(Resources.Load<Material>("StadiumSeatsMat"));
            crowdMaterial = new Material(Resources.Load<Material>("StadiumCrowdMat"));

            float lowestLimit = 0.15f;
            Color newColour = Helpers.HexToColour(Game.instance.g_ClubData[clubID].HomeColour1);

            // A near-white home colour, with grayscale above 0.95, is replaced unchanged by the
            // second home colour. Other colours are darkened by 0.15 per channel with a floor of
            // 0, so (0.8, 0.1, 0.3) becomes (0.65, 0, 0.15).
            if (newColour.grayscale > 0.95f) {
                newColour = Helpers.HexToColour(Game.instance.g_ClubData[clubID].HomeColour2);
            } else {
                if (newColour.r < lowestLimit) {
                    newColour.r = 0;
                } else {
                    newColour.r -= lowestLimit;
                }
                if (newColour.g < lowestLimit) {
                    newColour.g = 0;
                } else {
                    newColour.g -= lowestLimit;
                }
                if (newColour.b < lowestLimit) {
                    newColour.b = 0;
                } else {
                    newColour.b -= lowestLimit;
                }
            }

            seatsMaterial.color = newColour;

            if (!showCrowd)
            {
                // Without a crowd, the crowd material is made fully transparent.
                crowdMaterial.color = new Color(1, 1, 1, 0f);
            }

            // End caps are worked out before the pieces are created.
            pieces = Stadium.CalculateEndCaps(pieces);

            for (int i = 0; i < pieces.Length; i++)
            {
                pieceObjects[i] = GeneratePiece(pieces[i]);
            }
            SetPitchPattern(isYourStadium, clubID);
            currentPieces = pieces;
            generated = true;
        }
    }

    /// <summary>
    /// Returns the created object so GenerateStadium can destroy it on the next build.
    /// </summary>
    private GameObject GeneratePiece(StadiumPiece piece)
    {
        GameObject retObj;
        string type = string.Empty;
        int pieceLevel = piece.pieceLevel;

        // A piece under construction at level 0, 1 or 2 uses the construction prefab for that
        // level and returns early, skipping the material swap.
        if (piece.underConstruction)
        {
            //if it's just under construction then we need to display the builders and stuff. Hacky but it works
            if (pieceLevel == 0 || pieceLevel == 1 || pieceLevel == 2)
            {
                if (piece.isCorner)
                {
                    type = "ConstructionCornerLevel";
                }
                else
                {
                    type = "ConstructionLevel";
                }
                retObj = Instantiate(Resources.Load<GameObject>(type + piece.pieceLevel), transform.GetChild(piece.pieceLocation));
                
                // don't do the opening if it's just being built

                return retObj;
            }
            else
            {
                // At higher levels, a piece under construction shows the previous level's model
                // with its construction props, so a stand being built to level 5 shows
                // StandLevel4.
                pieceLevel--;
            }
        }
         

        if (piece.isCorner)
        {
            type = "CornerLevel";
        }
        else
        {
            type = "StandLevel";
        }
        // The parent is the child of this object at the piece's location index, so those children
        // must be ordered by location.
        retObj = Instantiate(Resources.Load<GameObject>(type + pieceLevel), transform.GetChild(piece.pieceLocation));

        if (piece.underConstruction)
        {
            retObj.transform.Find("ConstructionProps").gameObject.SetActive(true);
        }
            
        // The seat and crowd slots of each mesh get the shared materials built in GenerateStadium.
        StadiumPieceModel[] piecemodels = retObj.GetComponentsInChildren<StadiumPieceModel>();
        for (int i = 0; i < piecemodels.Length; i++)
        {
            Material[] materials = piecemodels[i].GetComponent<MeshRenderer>().sharedMaterials;
            materials[piecemodels[i].seatsMaterialSlot] = seatsMaterial;
            materials[piecemodels[i].crowdMaterialSlot] = crowdMaterial;
            piecemodels[i].GetComponent<MeshRenderer>().sharedMaterials = materials;
        }
        // Only the north stand keeps its tunnel; corners and the other stands hide it.
        if (!piece.isCorner && piece.pieceLocation != StadiumPiece.STADIUM_NORTH)
        {
            retObj.transform.Find("Tunnel").gameObject.SetActive(false);
        }

        if (!piece.leftCap)
        {
        }

        if (!piece.rightCap)
        {
        }

        // A roofType of 0 hides the roof.
        if (piece.roofType == 0)
        {
            retObj.transform.Find("Roof").gameObject.SetActive(false);
        }
        return retObj;
    }

    /// <summary>
    /// The grass texture is "pitch" plus a number: the user's grass cut for their own stadium,
    /// otherwise clubID % 4, so club 10 gets pitch2. The material is placed on the sibling named
    /// PitchGrass.
    /// </summary>
    public void SetPitchPattern(bool isYourStadium, int clubID = 0)
    {
        if (isYourStadium)
        {
			pitchMaterial = new Material (new Material (Resources.Load<Material> ("PitchGrassMat")));
			pitchMaterial.mainTexture = Resources.Load<Texture2D> ("Pitches/pitch" + Stadium.yourGrassCut);
			transform.parent.Find ("PitchGrass").GetComponent<MeshRenderer> ().sharedMaterial = pitchMaterial;
        }
        else
        {
			pitchMaterial = new Material (new Material (Resources.Load<Material> ("PitchGrassMat")));
			pitchMaterial.mainTexture = Resources.Load<Texture2D>("Pitches/pitch" + (clubID % 4));
            transform.parent.Find("PitchGrass").GetComponent<MeshRenderer>().sharedMaterial = pitchMaterial;
        }
    }
}

/// <summary>
/// Data for one segment of the stadium ring: its location, level and roof type, its cap flags, and
/// whether it is a corner or under construction.
/// </summary>
public class StadiumPiece
{
    /// <summary>
    /// Locations run clockwise from north, with even values for stands and odd values for corners.
    /// </summary>
    public const int STADIUM_NORTH = 0;
    public const int STADIUM_NORTH_EAST = 1;
    public const int STADIUM_EAST = 2;
    public const int STADIUM_SOUTH_EAST = 3;
    public const int STADIUM_SOUTH = 4;
    public const int STADIUM_SOUTH_WEST = 5;
    public const int STADIUM_WEST = 6;
    public const int STADIUM_NORTH_WEST = 7;

    public int pieceLocation = 0;
    public int pieceLevel = 0;
    public int roofType;

    public bool isCorner = false;
    public bool underConstruction = false;
    public bool leftCap = true;
    public bool rightCap = true;

    public StadiumPiece(int piecePos, int level = 0)
    {
        pieceLevel = level;
        pieceLocation = piecePos;
        // Any position other than the four stand positions is marked as a corner, including values
        // outside 0 to 7.
        if (piecePos != STADIUM_NORTH && piecePos != STADIUM_EAST && piecePos != STADIUM_SOUTH && piecePos != STADIUM_WEST)
        {
            isCorner = true;
        }
    }

    //used for stadiums with no stand at a particular segment
    public StadiumPiece()
    {

    }
}
