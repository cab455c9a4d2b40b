/*
 * Sets up the WaypointDraw instance with one randomly chosen character entry per run. Each
 * RandGenChar gathers its points from its Parent's children, and phase1Manager passes one entry's
 * points, brush radius, textures and From/To arrays to WaypointDraw before resetting it.
 */
using UnityEngine;

[System.Serializable]
public class RandGenChar {
    public string Name;
    public Transform Parent;
    public Transform[] Points;
    public Texture2D RefTexture;
    public Texture2D ColorTexture;
    public int brushRad;
    public int[] To;
    public int[] From;


    /// <summary>
    /// Rebuilds Points from Parent's direct children in sibling order; grandchildren are not
    /// included, and a null Parent throws.
    /// </summary>
    public void SetChild()
    {
        Points = new Transform[Parent.childCount];
        for (int i = 0; i < Parent.childCount; i++)
        {
            Points[i] = Parent.GetChild(i);
        }
    }
}

public class phase1Manager : MonoBehaviour {
    public GameObject alphabateQuade;
    public GameObject[] objectinBogies;

    public GameObject[] animal;
    public GameObject[] waypoints;
    public GameObject[] alphabate;


    public RandGenChar[] Positions;

    // Use this for initialization
    void Start () {
        // Every entry takes its points from its Parent; one, picked at random, goes to WaypointDraw.
        foreach (RandGenChar entry in Positions)
        {
            entry.SetChild();
        }
        setPos(Random.Range(0, Positions.Length));
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// pos must index into Positions. All fields are assigned before Reset and
    /// SetTexturesOnMaterial are called, and the Points array is shared with WaypointDraw, not
    /// copied.
    /// </summary>
    void setPos(int pos)
    {
        WaypointDraw.Instance.points = Positions[pos].Points;
        WaypointDraw.Instance.brushRad = Positions[pos].brushRad;
        WaypointDraw.Instance.numberColorTexture = Positions[pos].ColorTexture;
        WaypointDraw.Instance.numberReferenceTexture = Positions[pos].RefTexture;
        WaypointDraw.Instance.from = Positions[pos].From;
        WaypointDraw.Instance.to = Positions[pos].To;
        WaypointDraw.Instance.Reset();
        WaypointDraw.Instance.SetTexturesOnMaterial();

    }
}
